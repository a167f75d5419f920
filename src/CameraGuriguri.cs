using UnityEngine;

public class CameraGuriguri : MonoBehaviour
{
    public Transform verRot;
    public Transform horRot;
    // Start is called before the first frame update
    void Start()
    {
        verRot = transform.parent;
        horRot = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        //カメラの向きを好きなように変更する

        float x = Input.GetAxis("Mouse X");
        float y = Input.GetAxis("Mouse Y");

        // Yaw goes to the parent and pitch to this object, which keeps the two rotations on
        // separate axes.
        verRot.transform.Rotate(0, -x, 0);
        horRot.transform.Rotate(y, 0, 0);
    }
}
