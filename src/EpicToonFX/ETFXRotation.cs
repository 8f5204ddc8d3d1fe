/*
 * Spins the object every frame at rotateVector degrees per second around each axis, in local or
 * world space as rotateSpace selects.
 */
using UnityEngine;

namespace EpicToonFX{
	public class ETFXRotation : MonoBehaviour {
		
		public enum spaceEnum { Local, World };
		
		[HeaderAttribute("Rotate axises by degrees per second")]
		public Vector3 rotateVector = Vector3.zero;
		
		public spaceEnum rotateSpace;
		
		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
			
			if(rotateSpace == spaceEnum.Local){
				transform.Rotate(rotateVector*Time.deltaTime);
			}
			
			if(rotateSpace == spaceEnum.World){
				transform.Rotate(rotateVector*Time.deltaTime, Space.World);
			}

		}
	}
}
