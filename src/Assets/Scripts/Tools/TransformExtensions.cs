/*
 * Extension methods that change a single axis of a Transform's world position, local position,
 * world or local euler angles, or local scale. Unity hands these values out as Vector3 copies, so
 * assigning one component through the property does not compile. Each Set method therefore
 * rebuilds the whole vector, reading the other two axes back from the Transform. Each Plus or Add
 * method reads the current value of its axis, adds the amount and passes the sum to the matching
 * Set method.
 */
using UnityEngine;

public static class TransformExtensions {

	/// <summary>
	/// Works in world space: for a child object, Unity adjusts the local position to whatever puts
	/// the world x at the given value.
	/// </summary>
	public static void positionSet_x (this Transform transform, float x) {
		transform.position = new Vector3( x, transform.position.y, transform.position.z);
	}

	public static void positionSet_y (this Transform transform, float y) {
		transform.position = new Vector3( transform.position.x, y, transform.position.z);
	}

	public static void positionSet_z (this Transform transform, float z) {
		transform.position = new Vector3( transform.position.x, transform.position.y, z);
	}

	/// <summary>
	/// Example: with the object at world x 3, positionPlus_x(2) reads 3, adds 2 and sets x to 5; a
	/// negative amount moves it the other way.
	/// </summary>
	public static void positionPlus_x (this Transform transform, float x) {
		transform.positionSet_x (x + transform.position.x);
	}
	
	public static void positionPlus_y (this Transform transform, float y) {
		transform.positionSet_y (y + transform.position.y);
	}
	
	public static void positionPlus_z (this Transform transform, float z) {
		transform.positionSet_z (z + transform.position.z);
	}
	
	
	
	
	
	/// <summary>
	/// Relative to the parent; for an object with no parent this gives the same result as the
	/// world-space setters above.
	/// </summary>
	public static void localPositionSet_x (this Transform transform, float x) {
		transform.localPosition = new Vector3( x, transform.localPosition.y, transform.localPosition.z);
	}
	
	public static void localPositionSet_y (this Transform transform, float y) {
		transform.localPosition = new Vector3( transform.localPosition.x, y, transform.localPosition.z);
	}
	
	public static void localPositionSet_z (this Transform transform, float z) {
		transform.localPosition = new Vector3( transform.localPosition.x, transform.localPosition.y, z);
	}
	
	public static void localPositionPlus_x (this Transform transform, float x) {
		transform.localPositionSet_x (x + transform.localPosition.x);
	}
	
	public static void localPositionPlus_y (this Transform transform, float y) {
		transform.localPositionSet_y (y + transform.localPosition.y);
	}
	
	public static void localPositionPlus_z (this Transform transform, float z) {
		transform.localPositionSet_z (z + transform.localPosition.z);
	}

	
	
	
	
	/// <summary>
	/// Unity derives eulerAngles from the stored rotation, so the other two axes can read back as
	/// an equivalent set of angles rather than the values last written. For example, an x of 100
	/// can come back as 80 with y and z shifted by 180.
	/// </summary>
	public static void eulerAngleSet_x (this Transform transform, float x) {
		transform.eulerAngles = new Vector3( x, transform.eulerAngles.y, transform.eulerAngles.z);
	}
	
	public static void eulerAngleSet_y (this Transform transform, float y) {
		transform.eulerAngles = new Vector3( transform.eulerAngles.x, y, transform.eulerAngles.z);
	}
	
	public static void eulerAngleSet_z (this Transform transform, float z) {
		transform.eulerAngles = new Vector3( transform.eulerAngles.x, transform.eulerAngles.y, z);
	}
	
	/// <summary>
	/// The sum is not wrapped here: 350 plus 20 is written as 370, and Unity stores that as the
	/// same rotation as 10.
	/// </summary>
	public static void eulerAnglePlus_x (this Transform transform, float x) {
		transform.eulerAngleSet_x (transform.eulerAngles.x + x);
	}
	
	public static void eulerAnglePlus_y (this Transform transform, float y) {
		transform.eulerAngleSet_y (transform.eulerAngles.y + y);
	}
	
	public static void eulerAnglePlus_z (this Transform transform, float z) {
		transform.eulerAngleSet_z (transform.eulerAngles.z + z);
	}
	
	
	
	
	
	
	
	/// <summary>
	/// Same as the world-angle setters but relative to the parent's rotation, with the same
	/// read-back behaviour.
	/// </summary>
	public static void localEulerAngleSet_x (this Transform transform, float x) {
		transform.localEulerAngles = new Vector3( x, transform.localEulerAngles.y, transform.localEulerAngles.z);
	}
	
	public static void localEulerAngleSet_y (this Transform transform, float y) {
		transform.localEulerAngles = new Vector3( transform.localEulerAngles.x, y, transform.localEulerAngles.z);
	}
	
	public static void localEulerAngleSet_z (this Transform transform, float z) {
		transform.localEulerAngles = new Vector3( transform.localEulerAngles.x, transform.localEulerAngles.y, z);
	}
	
	public static void localEulerAnglePlus_x (this Transform transform, float x) {
		transform.localEulerAngleSet_x (transform.localEulerAngles.x + x);
	}
	
	public static void localEulerAnglePlus_y (this Transform transform, float y) {
		transform.localEulerAngleSet_y (transform.localEulerAngles.y + y);
	}
	
	public static void localEulerAnglePlus_z (this Transform transform, float z) {
		transform.localEulerAngleSet_z (transform.localEulerAngles.z + z);
	}
	
	
	
	/// <summary>
	/// Only local scale is set; the object's final size in the world also depends on the scales of
	/// its parents.
	/// </summary>
	public static void SetLocalScaleX (this Transform transform, float x) {
		transform.localScale = new Vector3(x, transform.localScale.y, transform.localScale.z);
	}   
	
	public static void SetLocalScaleY (this Transform transform, float y) {
		transform.localScale = new Vector3(transform.localScale.x , y, transform.localScale.z);
	}   
	
	public static void SetLocalScaleZ (this Transform transform, float z) {
		transform.localScale = new Vector3(transform.localScale.x , transform.localScale.y, z);
	} 
	
	
	/// <summary>
	/// Adds rather than multiplies: at scale 2, AddLocalScaleX(0.5f) gives 2.5.
	/// </summary>
	public static void AddLocalScaleX (this Transform transform, float x) {
		transform.SetLocalScaleX (transform.localScale.x + x);
	}   
	
	public static void AddLocalScaleY (this Transform transform, float y) {
		transform.SetLocalScaleY (transform.localScale.y + y);
	}   
	
	public static void AddLocalScaleZ (this Transform transform, float z) {
		transform.SetLocalScaleZ (transform.localScale.z + z);
	} 
	
}
