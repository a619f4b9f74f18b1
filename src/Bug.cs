/*
 * Builds a bug's look from a BugSpecies record, then drives its eyes, wings, glow, particles,
 * sound and scale during play. MakeSpecies has to run first: it creates eye prefabs under the eye
 * nulls chosen by the species' eyes index, fills the eyes and eyeballs lists that later methods
 * loop over, picks materials by color index and sets a tag by color. LateUpdate aims the body and
 * eyeballs each frame, either at UberManager.bugsLookAt or, for GUI bugs, at a point on the GUI
 * camera's depth plus sightModifier. The look coroutines animate sightModifier.x, with bhvStarted
 * blocking overlapping look sequences. BugSpecies holds appearance, grid and catch data, and
 * SortedBugSpecies pairs a species with a caught count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]//////// BUG CLASS ///////////
public class Bug : MonoBehaviour {
	public bool caught=false;
	public string hiddenAt;
	public GameObject bugBody;
	public GameObject bugBodyPln;
	public GameObject[] wings;
	public GameObject eyePrefab;
	
	public bool bodyIs3D;
	/// <summary>
	/// Indexed by the species' eyes value; each entry supplies the eyeNulls where eye prefabs are
	/// placed.
	/// </summary>
	public List<EyeTypes> eyeTypes=new List<EyeTypes>();
	/// <summary>
	/// This and the three arrays below are indexed by the species' color, so each needs an entry at
	/// every color index in use.
	/// </summary>
	public Material[] bugMtls;
	public Material[] bugFurMtls;
	public Material[] bugPlnMtlsN1;
	public Material[] bugPlnMtlsN2;

	/// <summary>
	/// Filled only by MakeSpecies, in matching order with eyeballs; before that the eye methods
	/// loop over nothing.
	/// </summary>
	public List<GameObject> eyes=new List<GameObject>();
	public List<Transform> eyeballs=new List<Transform>();

	
	public AnimationClip flyingAnim;
	public float flyingAnimSpeed=1;
	public BugSpecies mySpeciesDef;
	public ParticleSystem myFlyingParticle;
	public ParticleSystem myHitParticle;
	
	public GameObject flyingPtSmall;
	public GameObject flyingPtMedium;
	public GameObject flyingPtLarge;
	public GameObject hitPtSmall;
	public GameObject hitPtMedium;
	public GameObject hitPtLarge;

	//GUI
	public  GameObject glow;
	public bool connectActivated=false;
	/// <summary>
	/// MakeSpecies stores the species row in x and the column in y.
	/// </summary>
	public Vector2 myPlaceInGrid ;

	//GUI indicator
	public Transform myTransformer;
	/// <summary>
	/// Chooses which branch LateUpdate takes: aim at the world target, or aim along z toward the
	/// GUI camera.
	/// </summary>
	private bool guiBug=false;
	/// <summary>
	/// Offset added to the GUI look point; LookModifyTo animates only its x.
	/// </summary>
	public Vector3 sightModifier = Vector3.zero;
	
	//Behavior flags
	
	
	private bool stopLooking=false;
	/// <summary>
	/// Set while a LookLeft, LookRight or LookLeftRight sequence runs, so a second call during that
	/// time returns at once.
	/// </summary>
	private bool bhvStarted=false;

	
	//Create Bug
	public virtual void MakeSpecies(BugSpecies speciesDef) {
		mySpeciesDef=speciesDef;
		
		myPlaceInGrid.x=speciesDef.row;
		myPlaceInGrid.y=speciesDef.column;
		
		// One eye is made per null of the chosen eye type; for example eyes=3 uses the nulls of
		// the fourth eyeTypes entry.
		foreach (GameObject nullEye in eyeTypes[speciesDef.eyes].eyeNulls) {
			GameObject eyeInstance = (GameObject)Object.Instantiate(eyePrefab,nullEye.transform.position, Quaternion.identity);
			
			// Parenting first, then resetting the local scale, rotation and position, makes the
			// eye take the null's exact placement.
			eyeInstance.transform.parent=nullEye.transform;
			eyeInstance.transform.localScale=Vector3.one;
			eyeInstance.transform.localEulerAngles=Vector3.zero;
			eyeInstance.transform.localPosition=Vector3.zero;
			
			eyes.Add(eyeInstance);
			// Requires a BugzEye component on the prefab; its eyeball transform is what LateUpdate
			// rotates.
			eyeballs.Add(((BugzEye)eyeInstance.GetComponent(typeof(BugzEye))).eyeball.transform);
			// Colors each direct child of the eye instance with the body color.
			foreach(Transform childEye in eyeInstance.transform) {
				childEye.gameObject.renderer.material = bugMtls[speciesDef.color];
			}
			
		}
		foreach (GameObject win in wings) {
			win.renderer.material = bugMtls[speciesDef.color];
			// Wings stay hidden until Fly or WingsVisible turns them on.
			win.SetActive(false);
		}
		if (bodyIs3D) {
			bugBody.SetActive(true);
			bugBodyPln.SetActive(false);
			// Low quality uses the plain material; any other setting uses the fur one.
			if (GUI_Control.quality == "Low")
				bugBody.renderer.material = bugMtls[speciesDef.color];
			else
				bugBody.renderer.material = bugFurMtls[speciesDef.color];
		} 
		if (!bodyIs3D) {
			bugBody.SetActive(false);
			bugBodyPln.SetActive(true);
			
			// Nose 1 uses the N1 table; any other nose value falls to N2.
			if (speciesDef.nose==1)
				bugBodyPln.renderer.material= bugPlnMtlsN1[speciesDef.color];
			else
				bugBodyPln.renderer.material = bugPlnMtlsN2[speciesDef.color];
			
			// Queue 3000 is Unity's transparent range; Requeue can change it later.
			bugBodyPln.renderer.material.renderQueue = 3000;
		}
		
		// Any color outside 1–4 gets GreenBug; each tag must exist in the project's tag list or
		// the assignment fails.
		if (speciesDef.color==1) gameObject.tag= "OrangeBug";
		else if (speciesDef.color==2) gameObject.tag= "PurpleBug";
		else if (speciesDef.color==3) gameObject.tag= "BlueBug";
		else if (speciesDef.color==4) gameObject.tag= "RedBug";
		else gameObject.tag= "GreenBug" ;
		
		
		
	}
	/// <summary>
	/// Affects only the flat body's material, not the 3D body.
	/// </summary>
	public virtual void Requeue(int toQueue) {
		bugBodyPln.renderer.material.renderQueue = toQueue;
		
	}
	public virtual void OpenEyes () {
		foreach (GameObject eyez in eyes) {
			// Unlike RestoreEyes, this requires every eye to have an OpenEye receiver and does not
			// skip destroyed eyes.
			eyez.SendMessage("OpenEye");				

		}	
	}
	public virtual void CloseEyes () {
		foreach (GameObject eyez in eyes) {
			eyez.SendMessage("CloseEye");				
			
		}	
	}
	public virtual void RestoreEyes () {
		foreach (GameObject eyez in eyes) {
			// Unity's bool check skips eyes that have been destroyed.
			if (eyez)
				eyez.SendMessage("DefaultEye",SendMessageOptions.DontRequireReceiver );				
			
		}	
	}
	
	
	
	public virtual void Hunted() {
		
		SoundManager.StopSFXObject(gameObject);
		myFlyingParticle.Stop();
		// Unparenting leaves the hit burst where it is, independent of the bug's later movement or
		// removal.
		myHitParticle.transform.parent=null;		
		myHitParticle.Play();
		myHitParticle.gameObject.SendMessage("CheckIfAlive");
		
	}
	public virtual void Fly() {
		GlowVisible(true);
		myFlyingParticle.Play();
		// This looping wing sound is the one Hunted stops through StopSFXObject on the same
		// object.
		SoundManager.PlaySFX(gameObject,SoundManager.Load("039137871-wing-flapping-01"),true,0.4f,0.9f);

		foreach (GameObject win in wings)
			win.SetActive(true);
		
		// The speed is set on the clip's state before playing, so flyingAnim must be on this
		// object's Animation component.
		animation[flyingAnim.name].speed=flyingAnimSpeed;
		animation.Play(flyingAnim.name);
		
	}
	public virtual void AwardedBugParticles() {
		myHitParticle.transform.parent=null;
		myHitParticle.Play();
		myHitParticle.gameObject.SendMessage("CheckIfAlive");
		myFlyingParticle.Play();
	}
	public virtual void WingsVisible(bool visible) {
		foreach (GameObject win in wings)
			win.SetActive(visible);
		
	}
	public virtual void ConnectActivate(bool activated) {
		connectActivated=activated;
		
		// Starts easing sightModifier back to zero, whatever the activation state.
		StartCoroutine(LookModifyTo(0));
		GlowVisible(activated);
		if (activated){
			float randomPitch = Random.Range(0.85f,1.1f);
			// Integer Random.Range excludes its upper bound, so this picks clip 1 or 2.
			int rand = Random.Range(1,3);
			SoundManager.PlaySFX(SoundManager.Load("small-cartoon-whimp_" + rand.ToString()),0.3f,randomPitch);
			OpenEyes();
		}
		else 
			RestoreEyes();
		
	}
	public virtual void GlowVisible(bool visible) {
		glow.SetActive(visible);
	}
	public virtual void Visibility(bool visible) {
		foreach (GameObject eyez in eyes) {
			eyez.SetActive(visible);				
		}	
		// Only the active body variant is toggled; wings and glow keep their state.
		if (bodyIs3D)
			bugBody.SetActive(visible);
		else
			bugBodyPln.SetActive(visible);
	}
	
	/// <summary>
	/// A direction of -1 shrinks from the current scale to zero; any other value grows from zero to
	/// the scale held when the call starts. With speed 2 the fade takes about half a second;
	/// Statics.stopWhiles can end it partway.
	/// </summary>
	public virtual IEnumerator Fade(int direction, float speed, bool playHitParticle) {
		
		if (playHitParticle) {
			myHitParticle.transform.parent=null;			
			myHitParticle.Play();
			myHitParticle.gameObject.SendMessage("CheckIfAlive");
		}
		// For growing, the bug must already hold its target scale when this starts, since the
		// first frame sets it near zero.
		Vector3 initialScale=transform.localScale;
		float lerp=0;
		
		if(direction==-1) {
			while (lerp<1 && !Statics.stopWhiles) {
				lerp +=RealTime.deltaTime*speed;
				// Clamping makes the last frame land exactly on the target scale.
				lerp=Mathf.Clamp(lerp,0,1);
				transform.localScale=Vector3.Lerp(initialScale,Vector3.zero,lerp);
				yield return null;
			}
		} else {
			while (lerp<1 && !Statics.stopWhiles) {
				lerp +=RealTime.deltaTime*speed;
				lerp=Mathf.Clamp(lerp,0,1);
				transform.localScale=Vector3.Lerp( Vector3.zero,initialScale,lerp);
				yield return null;
			}
		}
		
	}
	
	public virtual void GuiIndicatorBug(bool isIndicator) {

		foreach (GameObject eyez in eyes) {
			eyez.SetActive(!isIndicator);		
		}
	}
	
	public virtual void SetAsGameBug() {
		guiBug = false;
	}
	public virtual void SetAsGuiBug() {
		guiBug=true;
		// Keeps the bug's own x and y but takes the camera's z, so the bug faces straight along z.
		Vector3 lookGuiPos=new Vector3(transform.position.x,transform.position.y,GUI_Control.nGuiCam.transform.position.z);
		
		// The body is aimed once here; eyeballs are re-aimed in LateUpdate only while
		// sightModifier is non-zero.
		transform.LookAt(lookGuiPos,transform.up);

		foreach (Transform eye in eyeballs) {
			eye.LookAt(lookGuiPos+sightModifier);
		}

	}
	
	// EYE MANIPULATIONS //
	public virtual void LateUpdate () {
		
		// LateUpdate runs after animation each frame, so these rotations are the ones rendered.
		if (!guiBug) {						
			if (UberManager.bugsLookAt) {
				transform.LookAt(UberManager.bugsLookAt.position,transform.up);
				
				foreach (Transform eye in eyeballs) {
					eye.LookAt(UberManager.bugsLookAt.position);
				}
				
			}
			
		} else {
			
			// When the offset is zero, the eyes keep whatever rotation they were last given.
			if (sightModifier!=Vector3.zero) {
				Vector3 lookGuiPos=new Vector3(transform.position.x,transform.position.y,GUI_Control.nGuiCam.transform.position.z);
				foreach (Transform eye in eyeballs) {
					eye.LookAt(lookGuiPos+ sightModifier );
				}
			}
			
		}
		
	}
	
	public virtual IEnumerator LookLeft () {
		if (!bhvStarted) {
			bhvStarted=true;
			if (!connectActivated && gameObject && gameObject.activeInHierarchy)
				yield return StartCoroutine (LookModifyTo(Random.Range(0.5f,1)));
			if (!connectActivated && gameObject && gameObject.activeInHierarchy)
				yield return StartCoroutine (LookModifyTo(0));
			bhvStarted=false;
		}
	}
	public virtual IEnumerator LookRight () {
		if (!bhvStarted) {
			bhvStarted=true;
			if (!connectActivated && gameObject && gameObject.activeInHierarchy)
				yield return StartCoroutine( LookModifyTo(Random.Range(-1,-0.5f)));
			if (!connectActivated && gameObject && gameObject.activeInHierarchy)
				yield return StartCoroutine(LookModifyTo(0));
			bhvStarted=false;
		}
	}
	public virtual IEnumerator LookLeftRight () {
		if (!bhvStarted) {
			bhvStarted=true;
			if (!connectActivated && gameObject && gameObject.activeInHierarchy)
				yield return StartCoroutine (LookModifyTo(Random.Range(-1,-0.5f)));
			if (!connectActivated && gameObject && gameObject.activeInHierarchy)
				yield return StartCoroutine (LookModifyTo(Random.Range(0.5f,1)));
			if (!connectActivated && gameObject && gameObject.activeInHierarchy)
				yield return StartCoroutine( LookModifyTo(0));
			bhvStarted=false;
		}
	}
	/// <summary>
	/// Has no bhvStarted guard, so blinks can overlap look sequences.
	/// </summary>
	public virtual IEnumerator Blink () {
		if (!connectActivated && gameObject && gameObject.activeInHierarchy) 
			CloseEyes();
		if (!connectActivated && gameObject && gameObject.activeInHierarchy) 
			yield return new WaitForSeconds(Random.Range(0.1f,0.3f));
		if (!connectActivated && gameObject && gameObject.activeInHierarchy) 
			RestoreEyes();
	}
	public virtual IEnumerator LookModifyTo (float lookTo) {	
		// A new call raises stopLooking for one frame, so a running loop that checks it in that
		// frame exits before this one lowers the flag.
		stopLooking=true;
		yield return null;
		stopLooking=false;
		// speed randomization creates unique bug behavior
		float speed=Random.Range(0.6f,1.6f);
		
		float lerp =0;
		while (lerp<1 && !stopLooking &&  gameObject && gameObject.activeInHierarchy) {
			// lerp grows by deltaTime*speed and is used as the blend from the current x toward
			// lookTo, so motion eases out; at speed 1 the x reaches lookTo after about one second.
			lerp =lerp + RealTime.deltaTime*speed;
			
			sightModifier.x=Mathf.Lerp(sightModifier.x,lookTo,lerp);
			yield return null;
		}
		// A zero target also clears y and z, which stops LateUpdate's GUI eye re-aiming.
		if (lookTo==0)
			sightModifier=Vector3.zero;
		
	}
	/// <summary>
	/// boost picks the caught material, otherwise the escaped one; only the flat body is changed.
	/// </summary>
	public virtual void Iconize (bool boost) {
		if (boost)
			bugBodyPln.renderer.material = GUI_Control.bugCaughtMtl;
		else
			bugBodyPln.renderer.material = GUI_Control.bugEscapedMtl;
		foreach (GameObject win in wings)
			win.SetActive(false);
		foreach (GameObject eye in eyes) {
			eye.SetActive(false);
		}

		
	}
	public virtual void SetParticles(float scale) {
		GameObject flyingPT=null;
		GameObject hitPT=null;
		// Scales above 0.6 get large effects and below 0.3 small ones; 0.3 to 0.6 inclusive get
		// medium.
		if (scale>0.6f) {
			flyingPT=(GameObject)Object.Instantiate(flyingPtLarge,transform.position, Quaternion.identity);
			hitPT=(GameObject)Object.Instantiate(hitPtLarge,transform.position, Quaternion.identity);
		}
		else if (scale<0.3f){
			flyingPT=(GameObject)Object.Instantiate(flyingPtSmall,transform.position, Quaternion.identity);
			hitPT=(GameObject)Object.Instantiate(hitPtSmall,transform.position, Quaternion.identity);
		}
		else {
			flyingPT=(GameObject)Object.Instantiate(flyingPtMedium,transform.position, Quaternion.identity);
			hitPT=(GameObject)Object.Instantiate(hitPtMedium,transform.position, Quaternion.identity);
		}
		flyingPT.transform.parent=transform;
		// Both effects sit half a unit behind the bug along its local z.
		flyingPT.transform.localPosition=new Vector3(0,0,-0.5f);
		hitPT.transform.parent=transform;
		hitPT.transform.localPosition=new Vector3(0,0,-0.5f);
		myFlyingParticle=(ParticleSystem)flyingPT.GetComponent(typeof(ParticleSystem));
		myHitParticle=(ParticleSystem)hitPT.GetComponent(typeof(ParticleSystem));
	}
}




////////  BUG SPECIES ///////////
[System.Serializable]
public class BugSpecies {
	//Graphic properties of the bug. Colors are distinct from game properties of the bug, hence Green/Blue/Red
	public int eyes;	// 0=small eye; 1=small eye + eyelashes; 2 = small eye + purple ring; 3 = big eye; 4= big eye+white ring
	public int nose;	// 1=long nose; 2= short nose
	public int color;	// 1= orange; 2 = purple; 3=blue; 4=red, 0=green
	
	//Coordinates pointing to the placement of the bug on the grid
	public int row;
	/// <summary>
	/// MakeSpecies copies row and column into myPlaceInGrid.
	/// </summary>
	public int column;
	
	//Game properties.. When player catches a bug, index is written to database registry... during level load, this bug is marked to be 
	//retained for catching purspose onlt and not for game play
	public int caughtIndex;
	
	public bool collected;
	
	/// <summary>
	/// Values are copied unchecked; out-of-range eyes or color values surface later as index errors
	/// in MakeSpecies.
	/// </summary>
	public BugSpecies (int eyesDef,int noseDef, int colorDef, int rowDef, int columnDef, int caughtIndexDef, bool hiddenInGUI) {
		eyes=eyesDef;
		nose=noseDef;
		color=colorDef;

		row=rowDef;
		column=columnDef;
		
		caughtIndex=caughtIndexDef;
		// The hiddenInGUI argument is stored as collected.
		collected=hiddenInGUI;
		
	}
}





///// Sorted bug Species//////
[System.Serializable]
public class SortedBugSpecies {
	
	
	public  BugSpecies species;
	/// <summary>
	/// The count is stored as given, with no link to the species' caughtIndex.
	/// </summary>
	public int numberCaught;
	public SortedBugSpecies (BugSpecies speciesDef, int numberCaughtDef) {
		species=speciesDef;
		numberCaught=numberCaughtDef;
	}
}
