/*
 * Animates a GameObject's position or scale, or a color, float or Vector2 value that is only
 * reported through callbacks, by easing from a start value across a change over a duration. A
 * static helper such as MoveTo tags the caller's argument Hashtable with a function type and
 * subtype. Launch then pushes the table onto the shared tweens list and adds an easyEasing
 * component to the object. The component's Awake finds that table by target, Start waits the delay
 * and builds the start and change values, and each Update applies the eased value through the
 * doTween delegate and sends onUpdate until time reaches the duration. Completion snaps to an end,
 * then destroys the component or loops it, and sends onComplete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ElleDor.EasyEasing
{
	public class easyEasing : MonoBehaviour {
		
		/// <summary>
		/// Shared by every easyEasing component. Entries are added in Launch and removed when
		/// their component is destroyed.
		/// </summary>
		public static List<Hashtable> tweens = new List<Hashtable>();		//List of Tween Hashtables - Get this early to avoid MouseOver Objects & Strays.
		
		////////////////
		// Properties //
		////////////////
		
		private bool isLocal;												//Detect Whether Move Tween is Local
		/// <summary>
		/// When true, percentage runs from 1 down to 0; only pingPong looping flips it.
		/// </summary>
		private bool reverse;												//Detect Whether Tween is Reversed
		private bool isRunning = false;										//Sets whether the Tween is Running.
		
		public int tweencount;												//Count of the number of current tweens.
		
		private EasingMethod ease;											//Delegated Easing Method for EasyEasing
		private DoTween doTween;											//Delegated Tween Method
        /// <summary>
        /// Every easing function takes start b, change c, duration d and a percentage from 0 to 1,
        /// and returns b at 0 and b + c at 1; d only enters the elastic curves.
        /// </summary>
        private delegate float EasingMethod(float start, float change, float duration, float percentage);
		private delegate void DoTween();									//Delegated Tween
		
		/// <summary>
		/// The caller's own table from tweens, held by reference. Settings are read from it, and
		/// onUpdateParams is written back into it each frame for doCallbacks to send.
		/// </summary>
		private Hashtable tweenArgs;										//Tween Arguments
		
		private  float time;												//Current time of tween
		private  float duration;											//Duration of tween
		private  string functionType;										//Function type of tween
		private  string functionSubType;									//Function subtype of tween
		private  string easingType;											//Easing type of tween
		private  string id;													//ID of tween
		private  float delay;												//Delay Amount
				 /// <summary>
				 /// Input to the easing function. In a forward pass it can overshoot 1 by one
				 /// frame's step before doTweenComplete snaps it.
				 /// </summary>
				 float percentage = 0;										//Percentage of tween complete
		
		private  Vector3 startPosition;										//Move Tween Start
        private  Vector3 positionChange;									//Move Tween Change
        private  Vector3 currentPosition;									//Move Tween Current
			    
		private  Vector3 startScale;										//Scale Tween Start
        private  Vector3 scaleChange;										//Scale Tween Change
        private  Vector3 currentScale;										//Scale Tween Current
        
        private  Color startColor;											//ColorTween Start
        private  Color colorChange;											//ColorTween Change
        private  Color currentColor;										//ColorTween Current
        
        private  float startValue;											//ValueTween Start
        private  float valueChange;											//ValueTween Change
        private  float currentValue;										//ValueTween Current
        
        private  LoopType looptype;											//Looping Type of Tween
        
        /// <summary>
        /// Stored as Vector3 although filled from Vector2 values; z is overwritten with the index
        /// argument on every frame.
        /// </summary>
        private  Vector3 startVector2;										//Vector2Tween Start
		private  Vector3 vector2Change;										//Vector2Tween Change
		private  Vector3 currentVector2;  									//Vector2Tween Current
		
/////////////////////////////////////////////////////////////////////////
// Initialize
/////////////////////////////////////////////////////////////////////////
		
		private easyEasing() {
		}
		
		//Call Easing Arguments
		void Awake() {
			// Reads this tween's table and its defaults at once; transform start values are read
			// later, after the delay.
			getEasingArguments();
			tweencount = tweens.Count;
		}
		
		//Release this tween's table
		void OnDestroy() {
			// Without this, the static list would keep every finished table, with its target
			// reference, for the life of the program.
			tweens.Remove(tweenArgs);
		}
		
		//Run at Initialization
		IEnumerator Start () {
			// Start is a coroutine; doTweenLoop restarts it by name, so each loop pass waits the
			// delay again before setupTween.
			yield return new WaitForSeconds (delay);		//Call Delay at Start
			setupTween();
		}
		
		//Update Percentage
		public void updatePercentage() {
			// Time accumulates and percentage is recomputed from it, not stepped, so uneven frame
			// times add no drift.
			time += Time.deltaTime;
			if(reverse) {
				percentage = 1 - (time / duration);
			} else {
				// With duration 1 and 0.3 s frames, Update applies 0, 0.3, 0.6 and 0.9 while time
				// grows to 1.2; the next Update sees time past duration, and completion snaps 1.2
				// to 1.
				percentage = time / duration;
			}
		}
		
		//Do Tween
		public void doTweenUpdate() {
			// The frame is drawn with the percentage from the previous step before it advances, so
			// the first frame shows the exact start value and onUpdate gets the value just
			// applied.
			doTween();
			doCallbacks("onUpdate");
			updatePercentage();
		}
		
/////////////////////////////////////////////////////////////////////////
// Update
/////////////////////////////////////////////////////////////////////////
		
		void Update() {
			// isRunning stays false until Start's delay ends and again between loop passes, so
			// nothing moves during a delay.
			if(isRunning) {
				if(time < duration) {
					doTweenUpdate();
				} else {
					// Cleared before completion so that a restarted loop stays idle until
					// setupTween sets it again.
					isRunning = false;
					doTweenComplete();
				}
			}
		}
		
/////////////////////////////////////////////////////////////////////////
// Easing Type Configuration
/////////////////////////////////////////////////////////////////////////
 
		private void getEasingArguments () {
			// Launch inserts at index 0 and AddComponent runs Awake at once, so the first table
			// matching this object is the one just launched.
			foreach (Hashtable tween in tweens) {
				if((GameObject)tween["target"] == this.gameObject) {
					tweenArgs = tween;
					break;
				}
			}
			// The casts below unbox: delay and duration must be stored as float, not int or
			// double, and loopType as a LoopType, or the cast throws InvalidCastException.
			id = (string) tweenArgs["id"];
			if(tweenArgs.Contains("easeType")) {
				easingType = tweenArgs["easeType"].ToString();
			} else {
				// "linear" has no case in getEasingMethod and reaches easeNone through its
				// default.
				easingType = "linear";
			}
			if(tweenArgs.Contains("loopType")) {
				looptype = (LoopType) tweenArgs["loopType"];
			} else {
				looptype = LoopType.none;
			}
			if(tweenArgs.Contains("delay")) {
				delay = (float) tweenArgs["delay"];
			} else {
				delay = 0;
			}
			if(tweenArgs.Contains("duration")) {
				duration = (float) tweenArgs["duration"];
			} else {
				duration = 1;
			}
			
			// Both keys are required; the helpers such as MoveTo set them, so a direct Launch call
			// must supply them.
			functionType = tweenArgs["functionType"].ToString();
			functionSubType = tweenArgs["functionSubType"].ToString();
		}
		
		public void setupTween () {
			getEasingMethod ();
			// A reversed pass keeps the start and change, so it runs back over the same path.
			if(!reverse) {
				getTweenType ();
			}
			isRunning = true;
		}
		
		private void getEasingMethod () {
			// Any unknown name falls to easeNone, and the plain easeIn, easeOut and easeInOut
			// names are linear too.
			switch(easingType) {
				case "easeNone":
				case "easeIn":
				case "easeOut":
				case "easeInOut":
					ease = easeNone;
					break;
				case "easeOutQuad":
					ease = easeOutQuad;
					break;
				case "easeInQuad":
					ease = easeInQuad;
					break;
				case "easeInOutQuad":
					ease = easeInOutQuad;
					break;
				case "easeOutCubic":
					ease = easeOutCubic;
					break;
				case "easeInCubic":
					ease = easeInCubic;
					break;
				case "easeInOutCubic":
					ease = easeInOutCubic;
					break;
				case "easeOutQuart":
					ease = easeOutQuart;
					break;
				case "easeInQuart":
					ease = easeInQuart;
					break;
				case "easeInOutQuart":
					ease = easeInOutQuart;
					break;
				case "easeOutQuint":
					ease = easeOutQuint;
					break;
				case "easeInQuint":
					ease = easeInQuint;
					break;
				case "easeInOutQuint":
					ease = easeInOutQuint;
					break;
				case "easeOutSine":
					ease = easeOutSine;
					break;
				case "easeInSine":
					ease = easeInSine;
					break;
				case "easeInOutSine":
					ease = easeInOutSine;
					break;
				case "easeOutExpo":
					ease = easeOutExpo;
					break;
				case "easeInExpo":
					ease = easeInExpo;
					break;
				case "easeInOutExpo":
					ease = easeInOutExpo;
					break;
				case "easeOutElastic":
					ease = easeOutElastic;
					break;
				case "easeInElastic":
					ease = easeInElastic;
					break;
				case "easeInOutElastic":
					ease = easeInOutElastic;
					break;
				case "easeOutBounce":
					ease = easeOutBounce;
					break;
				case "easeInBounce":
					ease = easeInBounce;
					break;
				case "easeInOutBounce":
					ease = easeInOutBounce;
					break;
				case "easeOutBack":
					ease = easeOutBack;
					break;
				case "easeInBack":
					ease = easeInBack;
					break;
				case "easeInOutBack":
					ease = easeInOutBack;
					break;
				default:
					ease = easeNone;
					break;
			}
		}
		
		//Get Tween Functions
		private void getTweenType () {
			// Each case first captures start and change, then picks the per-frame writer; ColorTo,
			// ValueTo and Vector2To all arrive here as "value".
			switch(functionType) {
				case "move":
					generateMoveTween();
					doTween = doMoveTween;
					break;
				case "scale":
					generateScaleTween();
					doTween = doScaleTween;
					break;
				case "value":
					generateValueTween();
					doTween = doValueTween;
					break;
			}
		}
		
/////////////////////////////////////////////////////////////////////////
// Easing Functions
/////////////////////////////////////////////////////////////////////////

        public static float easeNone(float b, float c, float d, float perc) {
            // Linear: easeNone(2, 6, d, 0.25) returns 6 × 0.25 + 2 = 3.5.
            return c*perc + b;
        }

        public static float easeInQuad(float b, float c, float d, float perc) {
            return c*perc*perc + b;
        }
		
		public static float easeOutQuad(float b, float c, float d, float perc) {
            return -c*perc*(perc-2) + b;
        }
		
		public static float easeInOutQuad(float b, float c, float d, float perc) {
			// In-out forms rescale perc to 0..2, easing in over the first half and out over the
			// second; at perc 0.25 this gives c/2 × 0.5² = c/8.
			perc *= 2;
			if(perc < 1) {
				return c/2*perc*perc + b;
			}
			perc--;
            return -c/2 * ((perc)*(perc-2) - 1) + b;
        }
		
		public static float easeInCubic(float b, float c, float d, float perc) {
			return c*perc*perc*perc + b;
		}
		
		public static float easeOutCubic(float b, float c, float d, float perc) {
			// Out forms shift perc to -1..0, so the curve is steep at the start and flat at the
			// end; at 0.5 cubic gives c × (−0.125 + 1) = 0.875c.
			perc--;
			return c*(perc*perc*perc + 1) + b;
		}
		
		public static float easeInOutCubic(float b, float c, float d, float perc) {
			perc *= 2;
			if(perc < 1) {
				return c/2*perc*perc*perc + b;
			}
			perc -= 2;
			return c/2*(perc*perc*perc + 2) + b;
		}
		
		public static float easeInQuart(float b, float c, float d, float perc) {
			return c*perc*perc*perc*perc + b;
		}
		
		public static float easeOutQuart(float b, float c, float d, float perc) {
			perc--;
			return -c * (perc*perc*perc*perc - 1) + b;
		}
		
		public static float easeInOutQuart(float b, float c, float d, float perc) {
			perc *= 2;
			if (perc < 1) {
				return c/2*perc*perc*perc*perc + b;
			}
			perc -= 2;
			return -c / 2 * (perc*perc*perc*perc - 2) + b;
		}
		
		public static float easeInQuint(float b, float c, float d, float perc) {
			return c*perc*perc*perc*perc*perc + b;
		}
		
		public static float easeOutQuint(float b, float c, float d, float perc) {
			perc--;
			return c*(perc*perc*perc*perc*perc + 1) + b;
		}
		
		public static float easeInOutQuint(float b, float c, float d, float perc) {
			perc *= 2;
			if (perc < 1) {
				return c/2*perc*perc*perc*perc*perc + b;
			}
			perc -= 2;
			return c/2*(perc*perc*perc*perc*perc + 2) + b;
		}
		
		public static float easeInSine(float b, float c, float d, float perc) {
			return -c * Mathf.Cos(perc/1 * (Mathf.PI/2)) + c + b;
		}
		
		public static float easeOutSine(float b, float c, float d, float perc) {
			return c * Mathf.Sin(perc/1 * (Mathf.PI/2)) + b;
		}
		
		public static float easeInOutSine(float b, float c, float d, float perc) {
			return -c/2 * (Mathf.Cos(Mathf.PI*perc) - 1) + b;
		}
		
		public static float easeInExpo(float b, float c, float d, float perc) {
			// The power of 2 never reaches zero, so perc 0 is returned as exactly b; easeOutExpo
			// does the same for perc 1 with b + c.
			return (perc == 0) ? b : c * Mathf.Pow(2, 10 * (perc/1 - 1)) + b;
		}
		
		public static float easeOutExpo(float b, float c, float d, float perc) {
			return (perc == 1) ? b+c : c * (-Mathf.Pow(2, -10 * perc/1) + 1) + b;
		}
		
		public static float easeInOutExpo(float b, float c, float d, float perc) {
			perc *= 2;
			if (perc == 0) return b;
			if (perc == 2) return b + c;
			if (perc < 1) {
				return c/2 * Mathf.Pow(2, 10 * (perc - 1)) + b;
			}
			return c/2 * (-Mathf.Pow(2, -10 * --perc) + 2) + b;
		}
		
		public static float easeInElastic(float b, float c, float d, float perc) {
			if (perc == 0) {
				return b;
			}
			if (perc == 1) {
				return b+c;
			}
			// d cancels out: (perc·d − s)/p equals perc/0.3 − 0.25, so the wave shape is the same
			// for any nonzero duration, and a = c makes the amplitude the change.
			float p = d * .3f;
			float a = c;
			float s = p/4;
			float postFix = a*Mathf.Pow(2, 10 * --perc);
			return -(postFix * Mathf.Sin((perc*d-s)*(Mathf.PI*2) / p)) + b;
		}
		
		public static float easeOutElastic(float b, float c, float d, float perc) {
			if (perc == 0) {
				return b;
			}
			if (perc == 1) {
				return b + c;
			}
			float p = d * .3f;
			float a = c;
			float s = p/4;
			return (a * Mathf.Pow(2,-10 * perc) * Mathf.Sin((perc*d-s)*(2*Mathf.PI) / p ) + c + b);
		}
		
		public static float easeInOutElastic(float b, float c, float d, float perc) {
			if(perc == 0){
				return b;
			}
			perc *= 2;
			if (perc == 2) {
				return b+c;
			}
			// The in-out form stretches the period to 0.45 of d, giving fewer oscillations per
			// half.
			float p = d * (.3f * 1.5f);
			float a = c;
			float s = p/4;
			if (perc < 1) {
				float postFix = a*Mathf.Pow(2,10 * --perc);
				return -.5f * (postFix* Mathf.Sin((perc*d-s)*(2*Mathf.PI) / p )) + b;
			}
			float postFix2 = a*Mathf.Pow(2,-10 * --perc);
			return postFix2 * Mathf.Sin((perc*d-s)*(2*Mathf.PI) / p )*.5f + c + b;
		}
		
		public static float easeInBounce(float b, float c, float d, float perc) {
			// Mirror of easeOutBounce run backward: at perc 0 it returns c − c + b = b.
			return c - easeOutBounce (0, c, d, 1-perc) + b;
		}
		
		public static float easeOutBounce(float b, float c, float d, float perc) {
			// Four parabolic arcs split at 1/2.75, 2/2.75 and 2.5/2.75. 7.5625 is 2.75², so the
			// first arc reaches c at its end, and at perc 1 the last gives 7.5625 × (0.125/2.75)²
			// + 0.984375 = 1. The assignments inside later branches re-centre perc on that arc.
			if (perc < (1/2.75f)) {
				return c*(7.5625f*perc*perc) + b;
			} else if (perc < (2/2.75f)) {
				return c*(7.5625f*(perc-=(1.5f/2.75f))*perc + .75f) + b;
			} else if (perc < (2.5f/2.75f)) {
				return c*(7.5625f*(perc-=(2.25f/2.75f))*perc + .9375f) + b;
			} else {
				return c*(7.5625f*(perc-=(2.625f/2.75f))*perc + .984375f) + b;
			}
		}
		
		public static float easeInOutBounce(float b, float c, float d, float perc) {
			if (perc < 0.5f) {
				// Each half runs a full bounce over doubled perc at half height; the second half
				// adds c/2 to continue from the midpoint.
				return easeInBounce (0, c, d, perc*2) * .5f + b;
			}
			return easeOutBounce (0, c, d, perc*2-1) * .5f + c*.5f + b;
			
		}
		
		public static float easeInBack(float b, float c, float d, float perc) {
			// s sets the overshoot: for perc below s/(s+1), about 0.63, the value dips past b the
			// wrong way before rising to b + c.
			float s = 1.70158f;
			return c*perc*perc*((s+1)*perc - s) + b;
		}
		
		public static float easeOutBack(float b, float c, float d, float perc) {
			float s = 1.70158f;
			perc--;
			return c*(perc*perc*((s+1)*perc + s) + 1) + b;
		}
		
		public static float easeInOutBack(float b, float c, float d, float perc) {
			perc *= 2;
			float s = 1.70158f;
			if (perc < 1) {
				// s is multiplied by 1.525 inside each branch, so both halves use the larger
				// overshoot.
				return c/2*(perc*perc*(((s*=(1.525f))+1)*perc - s)) + b;
			}
			return c/2*((perc-=2)*perc*(((s*=(1.525f))+1)*perc + s) + 2) + b;
		}
		
/////////////////////////////////////////////////////////////////////////
// Move Functions
/////////////////////////////////////////////////////////////////////////
		
		public static void MoveTo(GameObject go, Hashtable args) {
			// The helpers change the caller's Hashtable in place, and Launch keeps that same table
			// as the tween's state.
			args["functionType"] = "move";
			args["functionSubType"] = "to";
			Launch (go, args);
		}

		public static void MoveBy(GameObject go, Hashtable args) {
			args["functionType"] = "move";
			args["functionSubType"] = "by";
			Launch (go, args);
		}
		
/////////////////////////////////////////////////////////////////////////
// Scale Functions
/////////////////////////////////////////////////////////////////////////	

		public static void ScaleTo(GameObject go, Hashtable args) {
			args["functionType"] = "scale";
			args["functionSubType"] = "to";
			Launch (go, args);
		}

		public static void ScaleBy(GameObject go, Hashtable args) {
			args["functionType"] = "scale";
			args["functionSubType"] = "by";
			Launch (go, args);
		}
		
/////////////////////////////////////////////////////////////////////////
// Color Functions
/////////////////////////////////////////////////////////////////////////	
		
		//Accepts "onUpdate", "from", "to"
		public static void ColorTo(GameObject go, Hashtable args) {
			// Value tweens touch no transform, so onUpdate is their only output; from and to must
			// be Color here, float for ValueTo and Vector2 for Vector2To, to match the unboxing
			// casts in generateValueTween.
			if(args.Contains("onUpdate") && args.Contains("from") && args.Contains("to")) {
				args["valueType"] = "color";
				args["functionType"] = "value";
				args["functionSubType"] = "to";
				Launch (go, args);
			} else {
				Debug.LogError("EasyEasing Error: ColorTo() requires an 'onupdate' callback function and a 'from' and 'to' property.");
			}
		}
		
		public static void ValueTo(GameObject go, Hashtable args) {
			if(args.Contains("onUpdate") && args.Contains("from") && args.Contains("to")) {
				args["valueType"] = "value";
				args["functionType"] = "value";
				args["functionSubType"] = "to";
				Launch (go, args);
			} else {
				Debug.LogError("EasyEasing Error: ValueTo() requires an 'onupdate' callback function and a 'from' and 'to' property.");
			}


		}
		
		/// <summary>
		/// This tween also needs an "index" key holding a float, read every frame in doValueTween;
		/// it is not checked here.
		/// </summary>
		public static void Vector2To(GameObject go, Hashtable args) {
			if(args.Contains("onUpdate") && args.Contains("from") && args.Contains("to")) {
				args["valueType"] = "vector2";
				args["functionType"] = "value";
				args["functionSubType"] = "to";
				Launch (go, args);
			} else {
				Debug.LogError("EasyEasing Error: ValueTo() requires an 'onupdate' callback function and a 'from' and 'to' property.");
			}
		}

		
/////////////////////////////////////////////////////////////////////////
// Launch Tween
/////////////////////////////////////////////////////////////////////////

		public static void Launch(GameObject go, Hashtable args) {
			// Awake matches tables by target, so the target must be the object that receives the
			// component below.
			if(!args.Contains("id")) {
				args["id"] = GenerateID();
			}
			if(!args.Contains("target")) {
				args["target"] = go;
			}
			// Inserted at the front so that Awake, which runs inside AddComponent below, finds
			// this table before any older one for the same object.
			tweens.Insert(0, args);
			go.AddComponent<easyEasing>();
		}
		
		public static string GenerateID() {
			return Guid.NewGuid().ToString();
		}
		
/////////////////////////////////////////////////////////////////////////
// Tween Hashtable Info
/////////////////////////////////////////////////////////////////////////

		public static Hashtable Params (params object[] args) {
			// Keys and values alternate: Params("duration", 2f, "easeType", "easeInQuad") gives
			// two entries. A repeated key makes Hashtable.Add throw, and an odd count logs an
			// error and returns null.
			Hashtable tweenParams = new Hashtable (args.Length / 2);
			if(args.Length % 2 != 0) {
				Debug.LogError ("EasyEasing Error: Hash requires an even number of arguments!");
				return null;
			}
			for(int i = 0; i < args.Length - 1; i+=2) {
				tweenParams.Add(args[i], args[i+1]);
			}
			return tweenParams;
		}
		
/////////////////////////////////////////////////////////////////////////
// Tween Setup Functions
/////////////////////////////////////////////////////////////////////////

		//Generate Move Tween
		private void generateMoveTween() {
			// The isLocal key overrides the isLocal field; doMoveTween makes the same choice each
			// frame, so reading and writing use the same space.
			bool isLocalTween;
			if(tweenArgs.Contains("isLocal")) {
				isLocalTween = (bool) tweenArgs["isLocal"];
			} else {
				isLocalTween = isLocal;
			}
			if(isLocalTween) {
				// The start is read when the pass begins, after the delay, so movement during the
				// delay shifts the whole path.
				startPosition = this.transform.localPosition;
			} else {
				startPosition = this.transform.position;
			}
			
			switch(functionSubType) {
				case "to":
					// The Change fields hold the distance, not the target. The easing functions add
					// it to the start: start (1,0,0) to (4,0,0) stores (3,0,0).
					positionChange = (Vector3) tweenArgs["position"] - startPosition;
					break;
				case "by":
					// For "by", the position value itself is the offset.
					positionChange = (Vector3) tweenArgs["position"];
					break;
			}
		}
		
		//Generate Scale Tween
		private void generateScaleTween() {
			// Scale works on localScale in both subtypes.
			startScale = this.transform.localScale;
			switch(functionSubType) {
				case "to":
					scaleChange = (Vector3) tweenArgs["scale"] - startScale;
					break;
				case "by":
					scaleChange = (Vector3) tweenArgs["scale"];
					break;
			}
		}
		
		//Generate Value Tween
		private void generateValueTween() {
			// valueType comes from ColorTo, ValueTo or Vector2To.
			switch(tweenArgs["valueType"].ToString()) {
				case "color":
					startColor = (Color) tweenArgs["from"];
					// Color subtraction is per channel, so alpha eases too.
					colorChange = (Color) tweenArgs["to"] - (Color) tweenArgs["from"];
					break;
				case "value":
					startValue = (float) tweenArgs["from"];
					valueChange = (float) tweenArgs["to"] - (float) tweenArgs["from"];
					break;
				case "vector2":
					// Unboxing needs an actual Vector2; the result widens into the Vector3 field
					// with z set to 0.
					startVector2 = (Vector2) tweenArgs["from"];
                    vector2Change = (Vector2)tweenArgs["to"] - (Vector2)tweenArgs["from"];
					break;
			}
		}
		
/////////////////////////////////////////////////////////////////////////
// Move Functions
/////////////////////////////////////////////////////////////////////////
		
		private void doMoveTween() {
			//Calculate Local or Real Move
			bool isLocalTween;
			if(tweenArgs.Contains("isLocal")) {
				isLocalTween = (bool) tweenArgs["isLocal"];
			} else {
				isLocalTween = isLocal;
			}
			
			//Tween Calculation
			currentPosition.x = ease (startPosition.x, positionChange.x, duration, percentage);
			currentPosition.y = ease (startPosition.y, positionChange.y, duration, percentage);
			currentPosition.z = ease (startPosition.z, positionChange.z, duration, percentage);
			// doCallbacks runs right after this in doTweenUpdate and sends this position as the
			// onUpdate argument.
			tweenArgs["onUpdateParams"] = currentPosition;
			
			if(isLocalTween) {
			    this.transform.localPosition = currentPosition;
			} else {
				this.transform.position = currentPosition;
			}
		}
		
		private void doScaleTween() {
			currentScale.x = ease (startScale.x, scaleChange.x, duration, percentage);
			currentScale.y = ease (startScale.y, scaleChange.y, duration, percentage);
			currentScale.z = ease (startScale.z, scaleChange.z, duration, percentage);
			tweenArgs["onUpdateParams"] = currentScale;
			this.transform.localScale = currentScale;
		}
		
		private void doValueTween() {
			switch(tweenArgs["valueType"].ToString()) {
				case "color":
					currentColor.r = ease (startColor.r, colorChange.r, duration, percentage);
					currentColor.g = ease (startColor.g, colorChange.g, duration, percentage);
					currentColor.b = ease (startColor.b, colorChange.b, duration, percentage);
					currentColor.a = ease (startColor.a, colorChange.a, duration, percentage);
					tweenArgs["onUpdateParams"] = currentColor;
					break;
				case "value":
					currentValue = ease (startValue, valueChange, duration, percentage);
					tweenArgs["onUpdateParams"] = currentValue;
					break;
				case "vector2":
					currentVector2.x = ease (startVector2.x, vector2Change.x, duration, percentage);
					currentVector2.y = ease (startVector2.y, vector2Change.y, duration, percentage);
					// z carries the caller's index float to the onUpdate receiver along with x and
					// y.
					currentVector2.z = (float) tweenArgs["index"];
					tweenArgs["onUpdateParams"] = currentVector2;
					break;
			}
		}

/////////////////////////////////////////////////////////////////////////
// Tween Complete and Callbacks
/////////////////////////////////////////////////////////////////////////

		public void doTweenComplete() {
			//Hacky way to get the time to cover for floating point error. Not proud.
			if(percentage > 0.5f) {
				percentage = 1;
			} else {
				percentage = 0;
			}
			// Snapping to exactly 0 or 1 lands the last frame on the start or end value, and
			// onUpdate receives it. For example, 0.98 becomes 1, so easeNone returns exactly b + c.
			doTween();
			doCallbacks("onUpdate");
			
			switch(looptype) {
				case LoopType.none:
					// The component is removed one second later and OnDestroy then drops the
					// table; onComplete below still runs this frame.
					Destroy(this, 1);
					break;
				default:
					doTweenLoop();
					break;
			}
			// Also sent after a loop restart, so onComplete fires at the end of every pass, not
			// only the last.
			doCallbacks("onComplete");
		}

		public void doTweenLoop() {
			switch(looptype) {
			case LoopType.none:
				break;
			case LoopType.repeat:
				// Applying percentage 0 puts the target back at its start, so the next setupTween
				// reads the same start and repeats the same path.
				percentage = 0;
				time = 0;
				doTween();
				StartCoroutine("Start");
				break;
			case LoopType.pingPong:
				// Flips direction and restarts after the delay. setupTween rebuilds the start from
				// the current transform only for a forward pass.
				reverse = !reverse;
				time = 0;
				StartCoroutine("Start");
				break;
			}
		}
	
		private void doCallbacks(string callbackType) {
			// Nothing is sent unless the table names a method for this callback; a key such as
			// onUpdateTarget redirects it to another object.
			if(tweenArgs.Contains(callbackType)) {
				GameObject target;
				if(tweenArgs.Contains(callbackType + "Target")) {
					target = (GameObject) tweenArgs[callbackType + "Target"];
				} else {
					target = this.gameObject;
				}
				// The argument comes from the matching Params key: for onUpdate the value the
				// tween method just wrote, for onComplete whatever the caller stored, or null.
				// DontRequireReceiver ignores a missing method.
				target.SendMessage((string) tweenArgs[callbackType], tweenArgs[callbackType + "Params"], SendMessageOptions.DontRequireReceiver);
			}
		}
		
/////////////////////////////////////////////////////////////////////////
// Looptype Enum
/////////////////////////////////////////////////////////////////////////		
		
		public enum LoopType { none, repeat, pingPong }
	}
}
