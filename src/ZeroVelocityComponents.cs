/*
 * On every physics step, cancels the chosen velocity axes of the Rigidbody found on this object or
 * a parent.
 */
using UnityEngine;

public class ZeroVelocityComponents : MonoBehaviour {
    public bool X;
    public bool Y;
    public bool Z;

    Rigidbody _body;

    void Start() {
        _body = Utilities.GetComponentInParents<Rigidbody>(transform);
    }

    void FixedUpdate() {
        if (_body) {
            var x = X ? -_body.velocity.x : 0;
            var y = Y ? -_body.velocity.y : 0;
            var z = Z ? -_body.velocity.z : 0;
            // A VelocityChange of minus the current velocity sets each selected axis to zero and
            // leaves the others unchanged.
            _body.AddForce(x, y, z, ForceMode.VelocityChange);
        }
    }
}
