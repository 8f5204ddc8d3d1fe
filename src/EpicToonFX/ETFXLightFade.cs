/*
 * Fades the Light on this object linearly from its starting intensity to zero over life seconds,
 * then removes the Light component if killAfterLife is set.
 */
using UnityEngine;

namespace EpicToonFX{
	public class ETFXLightFade : MonoBehaviour {
		
		[HeaderAttribute("Seconds to dim the light")]
		public float life = 0.2f;
		public bool killAfterLife = true;
	
		private Light li;
		private float initIntensity;
	
		// Use this for initialization
		void Start () {
			if(gameObject.GetComponent<Light>()){
				li = gameObject.GetComponent<Light>();
				initIntensity = li.intensity;
			}else{
				print("No light object found on "+gameObject.name);
			}	
		}
		
		// Update is called once per frame
		void Update () {
			if(gameObject.GetComponent<Light>()){
				// For example, with life 0.2 and a starting intensity of 1, intensity drops by 5
				// per second and reaches zero after 0.2 seconds.
				li.intensity -= initIntensity*(Time.deltaTime/life);
				if(killAfterLife == true){
					if(li.intensity <= 0){Destroy (gameObject.GetComponent<Light> ());}
				}
			}
		}
	}
}
