/*
 * Holds a position and a rotation and combines them with + and -. A rotation can be entered as
 * Euler angles in rotationVec, and the next read of rotation converts them into the stored
 * quaternion and clears rotationVec.
 */
using UnityEngine;

[System.Serializable]
public class Place {
	public Vector3 position;
	public Quaternion rotation
	{
		get{
			// A zero vector means no Euler angles are waiting, so angles of exactly (0,0,0) typed
			// into rotationVec never replace the stored rotation.
			if(rotationVec != Vector3.zero){
				rotation_ = Quaternion.Euler(rotationVec);
				rotationVec = Vector3.zero;
			}
			return rotation_;
		}
		set{
			rotation_ = value;
		}
	}
	//when initializing from inspector, only use rotationVec
	public Vector3 rotationVec;
	private Quaternion rotation_;

	public Place() {
		this.position = Vector3.zero;
		this.rotation = Quaternion.identity;
	}

	public Place(Vector3 position_, Quaternion rotation_) {
		this.position = position_;
		this.rotation = rotation_;
	}

	public Place(Transform transform) {
		this.position = transform.position;
		this.rotation = transform.rotation;
	}

	/// <summary>
	/// Would apply place b to place a in space CVS(place a)
	/// </summary>
	/// <returns>A*B</returns>
	public static Place operator+ (Place a, Place b) {
		// Positions add componentwise, and b's position is not rotated by a's rotation.
		return new Place { position = a.position + b.position, rotation = a.rotation * b.rotation };
	}

	/// <returns>A/B</returns>
	public static Place operator- (Place a, Place b) {
		Place toReturn = new Place();
		toReturn.position = a.position - b.position;

		Quaternion invQuat = Quaternion.identity * a.rotation;
		Quaternion q = Quaternion.identity * b.rotation;

		// The result rotation is inverse(a.rotation) * b.rotation, because multiplying by identity
		// above leaves each value unchanged.
		Quaternion quat = Quaternion.Inverse(invQuat) * q;

		toReturn.rotation = quat;

		return toReturn;
	} 
}
