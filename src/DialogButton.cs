/*
 * Turns a sprite into a button by casting a ray from the HUD camera through the pointer every
 * frame. Android reads every touch by phase, and other platforms read mouse button 0. A press on
 * this object's collider swaps in the pressed sprite and eases the scale down with iTween.
 * Releasing eases it back, and if the ray still hits the pressed collider it raises
 * TouchDown_Click_Event. Start can rescale and reposition the object for the screen size before it
 * records the resting scale that each release returns to.
 */
using UnityEngine;

public class DialogButton : MonoBehaviour {

	/// <summary>
	/// Resting sprite, restored on release and by Normal; both sprites are swapped only when
	/// hasTexture is set.
	/// </summary>
	public Sprite texture1 ;
	/// <summary>
	/// Pressed sprite, shown on press, while the press stays over the button, and by Selected.
	/// </summary>
	public Sprite texture2 ;

	private bool isTouchDown = false;

	public bool hasTexture;

	private bool disabled = false;

	private SpriteRenderer render ;

	private bool isActive = true;

	public Camera cam ;
	
	/// <summary>
	/// Holds this transform from the frame a press lands on the collider until release; non-null
	/// marks a press in progress on both the touch and mouse paths.
	/// </summary>
	private Transform selected;

	/// <summary>
	/// Subtracted from the resting scale while pressed: with a resting scale of 1 and an offset of
	/// 0.1 the button eases to 0.9.
	/// </summary>
	public float offsetX = 0.1f;
	public float offsetY = 0.1f;


	/// <summary>
	/// Resting scale, read in Start after makeMultiresolution so it already includes the resolution
	/// scaling.
	/// </summary>
	private float  px;
	private float  py;

	public int Tagging;
	
	public bool MultiresPosition = true;
	public bool MultiresScale    = true;
	
	public bool maintainAspectRation = true;
	public int  DefaultScreenWidth  = 1024;
	public int  DefaultScreenHeight = 768;

	public AudioClip buttonSound ;
	
	/// <summary>
	/// Handlers receive this button's GameObject; buttonSound plays right after they run.
	/// </summary>
	public event System.Action<GameObject> TouchDown_Click_Event;

	// Use this for initialization
	void Start () {
		
		if(cam == null)
		{
			// With no object tagged HUDCamera, FindGameObjectWithTag returns null and this line
			// throws.
			cam = GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
		}
		
		
		if(MultiresScale && MultiresPosition)
		{
			makeMultiresolution(true,true);	
		}
		else if(MultiresPosition)
		{
			makeMultiresolution(false,true);	
		}
		else if(MultiresScale)
		{
			makeMultiresolution(true,false);	
		}
		px = transform.localScale.x;
		py = transform.localScale.y;
		// render is only set here, so Normal, Selected and the sprite swaps need Start to have run
		// and a SpriteRenderer on this object.
		render = gameObject.GetComponent<SpriteRenderer>();

	}
	
	public void SetActive(bool s)
	{
		this.isActive = s;
	}

	public  bool GetActive()
	{
		return isActive;
	}

	public void SetDisable(bool s)
	{
		this.disabled = s;
	}

	public bool isDisabled()
	{
		return disabled;
	}

	public void Normal()	
	{
		if(hasTexture)
		{
			render .sprite  = texture1 ;
		}
	}

	public void Selected()
	{
		if(hasTexture)
		{
			render .sprite  = texture2 ; 

		}
	}
	

	// Update is called once per frame
	void Update () {

		// While inactive no input is read, so selected and isTouchDown keep whatever state they
		// had.
		if (isActive){

			// This mouse ray is used off Android; on Android each touch replaces it below.
			Ray touchedPoint=cam.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit hit;
			
			if(Application.platform == RuntimePlatform.Android)	{
				
				
				// All touches share one selected and isTouchDown, so any touch that ends while
				// selected is set completes the press.
				for (int i=0; i<Input.touchCount; ++i) {
					Touch t = Input.GetTouch(i);

					touchedPoint = cam.ScreenPointToRay(t.position);
					
					
					if(t.phase == TouchPhase.Began )
						
					{
					
					// Physics.Raycast only hits 3D colliders, here within 100 units, so this
					// object needs a 3D collider on its own transform.
					if(Physics.Raycast (touchedPoint,out hit, 100) &&  hit.collider.transform == this.transform)
						{
							
							selected = this.transform;
							isTouchDown = true ;
							
							if(!disabled)
							{

								if(hasTexture)
								{
									render .sprite  = texture2 ; 
								}

								iTween.ScaleTo(gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", .4f,"easetype", iTween.EaseType.easeOutElastic));		

							}
							
						}
						
					}
					
					
					if(t.phase == TouchPhase.Moved)
					{
						// The pressed look is refreshed only while the ray stays on the pressed
						// collider; moving off it changes nothing.
						if( selected!=null && !disabled )
						{
							
							if(Physics.Raycast (touchedPoint,out hit, 100) && selected == hit.collider.transform  )
							{
								
								if(isTouchDown)
								{
									if(hasTexture)
									{
										render.sprite = texture2 ;
									}

									iTween.ScaleTo(gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", .4f,"easetype", iTween.EaseType.easeOutElastic));		

								}
								else
								{
									iTween.ScaleTo(gameObject, iTween.Hash("x", px , "y", py , "time", .4f,"easetype", iTween.EaseType.easeOutElastic));		


								}
							}
							
						}
						
					}
					else if (t.phase == TouchPhase.Ended )
					{
						if(selected != null)
						{
							if(isTouchDown)
							{
								isTouchDown = false ;

								if(!disabled)
								{
									iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", .4f,"easetype", iTween.EaseType.easeOutElastic));

									if(hasTexture)
									{
										render .sprite  = texture1 ; 
									}
								}

							}
							
							// The click counts only if the release ray hits the same collider that
							// was pressed; either way selected is cleared below.
							if( Physics.Raycast (touchedPoint,out hit, 100) && TouchDown_Click_Event!=null && selected == hit.collider.transform)
							{								
								TouchDown_Click_Event(transform.gameObject);
								audio.PlayOneShot(buttonSound);
							}
							selected = null;
						}
					}
					
				}
				
				
			}
			else { 
				// Starts a press only when button 0 goes down over this object's own collider.
				if(Input.GetMouseButtonDown(0) && Physics.Raycast (touchedPoint,out hit, 100) &&  hit.collider.transform == this.transform)
				{
					
					selected = this.transform;
					isTouchDown = true ;
					
					if(!disabled)
					{

						if(hasTexture)
						{
							render .sprite  = texture2 ; 
						}

						iTween.ScaleTo(gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", .4f,"easetype", iTween.EaseType.easeOutElastic));		
					}
					
				}
				
				// GetMouseButton is also true on the frame the button goes down, so this branch
				// runs right after the press branch in that frame.
				if(Input.GetMouseButton(0) && selected!=null && !disabled )
				{
					
					if(Physics.Raycast (touchedPoint,out hit, 100) && selected == hit.collider.transform  )
					{
						
						if(isTouchDown)
						{

							if(hasTexture)
							{
								render.sprite = texture2;
							}

							iTween.ScaleTo(gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", .4f,"easetype", iTween.EaseType.easeOutElastic));		
						}
						else
						{
							
							iTween.ScaleTo(gameObject, iTween.Hash("x", px , "y", py , "time", .4f,"easetype", iTween.EaseType.easeOutElastic));		
						}
					}
					
					
				}
				else if(Input.GetMouseButtonUp(0) &&  selected != null)
				{
					
					if(isTouchDown)
					{
						isTouchDown = false ;
						if(!disabled)
						{
							iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", .4f,"easetype", iTween.EaseType.easeOutElastic));
							if(hasTexture)
							{
								render .sprite  = texture1 ; 
							}
						}
					}
					if( Physics.Raycast (touchedPoint,out hit, 100)  && TouchDown_Click_Event!=null && selected == hit.collider.transform)
					{
						TouchDown_Click_Event(transform.gameObject);
						audio.PlayOneShot(buttonSound);
					}
					selected = null;
					
				}
			}
			
		}
	}


	/// <summary>
	/// Builds a screen rectangle centred on the object's screen position. Screen.height minus y
	/// flips it into GUI coordinates, which grow downward, and the sprite sizes pass through
	/// Utils.getX and Utils.getY.
	/// </summary>
	private Rect createRect()
	{
		return (
			new Rect(
				cam.WorldToScreenPoint(transform.position).x - Utils.getX(render.sprite.rect.width)/2,
				Screen.height - cam.WorldToScreenPoint(transform.position).y - Utils.getY(render.sprite.rect.height)/2,
				Utils.getX(render.sprite.textureRect.width),
				Utils.getY(render.sprite.textureRect.height)

				)
		);
	}

	/// <summary>
	/// Scales x by the ratio of the current aspect to the default one. For 1024x768 shown at
	/// 1920x1080, the factor is 768/1024 × 1920/1080 ≈ 1.333, so a scale x of 1 becomes 1.333. With
	/// maintainAspectRation, the y scale gets the same factor. The parameters shadow the fields of
	/// the same names.
	/// </summary>
	public void makeMultiresolution(bool MultiresScale, bool MultiresPosition){



		float currentX = Screen.width;
		float currentY = Screen.height;

		float currScaleX = transform.localScale.x;
		float currScaleY = transform.localScale.y;
		//New Scale Calc

		float newScaleXDividend = currScaleX * DefaultScreenHeight/DefaultScreenWidth ;
		float newScaleXDivisor = currentX/currentY;

		//New Scale Calc Maintaining Aspect Ratio

		float newScaleXDividendMAR = currScaleY * DefaultScreenHeight/DefaultScreenWidth ;
		float newScaleXDivisorMAR = currentX/currentY;
		
		// Assign new Scale
		if(MultiresScale )
		{
			if(!maintainAspectRation)
			{
				transform.localScale = new Vector3(newScaleXDividend * newScaleXDivisor,
				                                   transform.localScale.y,
				                                   transform.localScale.z);
			}
			
			else
			{
					transform.localScale = new Vector3(newScaleXDividend * newScaleXDivisor,
					                                   newScaleXDividendMAR * newScaleXDivisorMAR,
					                                   transform.localScale.z);
				
			}
			
		}

		// Assign new position
		if(MultiresPosition)
		{

			// Only x moves, by the same aspect factor: at 1920x1080 a local x of 2 becomes 2 ×
			// 0.75 × 1.778 ≈ 2.667.
			float newPositionX = transform.localPosition.x * DefaultScreenHeight/DefaultScreenWidth * currentX/currentY;

			transform.localPosition = new Vector3(newPositionX,
			                                      transform.localPosition.y,
			                                      transform.localPosition.z);
		}
	}


}
