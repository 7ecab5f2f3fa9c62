/*
 * Spins its object about its z Euler angle at rotateSpeed degrees per second, rebuilding the
 * rotation each frame.
 */
using UnityEngine;

public class ConstantRotation : MonoBehaviour {

    public float rotateSpeed;

    // Update is called once per frame
    void Update () {
        transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z + (rotateSpeed * Time.deltaTime));
    }
}
