using UnityEngine;

public class ButtonON : MonoBehaviour
{
    public void OnClick()
    {
        var originObj = GameObject.Find("Origin");
        var mainCamera = GameObject.Find("Main Camera");
        // Reset puts the camera 500 units along negative z, the same radius CameraControll orbits
        // at, so theta reads 0.
        mainCamera.transform.position = originObj.transform.position + new Vector3(0, 0, -500); //原点から見ると北向き
        mainCamera.transform.LookAt(originObj.transform); //原点に向かう
        GameObject.Find("CameraRotationControl").GetComponent<CameraControll>().displayAngle(); // 角度表示
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
