/*
 * Orbits the main camera and the directional light around the Origin object on a sphere of fixed
 * radius, driven by left-mouse drags each frame, and zooms the orthographic size with the scroll
 * wheel. A drag integrates an angular velocity into each object's rotation quaternion, then places
 * the object behind its forward axis at that radius. The sliders instead set the camera directly
 * from spherical angles. After either move, the camera's theta and phi are written to a UI text.
 * Start must run first, because it caches the camera, light and origin that the other methods use.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class CameraControll : MonoBehaviour
{
    /// <summary>
    /// Scales the per-frame mouse delta before it becomes the angular velocity in
    /// cameraRotateWithMouse.
    /// </summary>
    public float spinSpeed = 3f; //カメラ回転角を大きくする
    /// <summary>
    /// Radius of the sphere, in world units, on which the camera and the light are placed around
    /// Origin.
    /// </summary>
    private float distance = 500f; //カメラ・DirectionalLight・原点の距離
    private Vector3 pos = Vector3.zero; //球座標系の原点
    private GameObject mainCamera;
    private GameObject dlight;
    private GameObject originObject;
    /// <summary>
    /// Holds the last scaled mouse delta and is rewritten on every drag frame.
    /// </summary>
    public Vector2 mouse = Vector2.zero;

    // Start is called before the first frame update
    void Start()
    {
        mainCamera = Camera.main.gameObject;
        dlight = GameObject.Find("Directional Light");
        originObject = GameObject.Find("Origin");
        //方向
        mainCamera.transform.LookAt(originObject.transform);
        // The light starts just offset from the camera, not on the sphere; it moves onto the
        // sphere at the first drag.
        dlight.transform.position = mainCamera.transform.position + new Vector3(2, 4, 0);
        dlight.transform.LookAt(originObject.transform);
    }

    // Update is called once per frame
    void Update()
    {
        //マウスの座標(x,y)を[px]単位で取得．画面左下原点，右上に行くほど座標が大きい．
        var mousePosition = Input.mousePosition;
        const float xSPRatio = 0.94f; //ボタン, SPの横幅 / ScreenWidth

        // Normalizes the pointer to 0–1 on each axis. On a 1000 by 800 screen, a pointer at (950,
        // 400) gives x 0.95, which falls in the right-hand UI strip, so the method returns.
        var mouseRatio = new { x = mousePosition.x / Screen.width,
                               y = mousePosition.y / Screen.height };
        if (mouseRatio.x >= xSPRatio || mouseRatio.y < 0.06f)
        {
            // This early return also skips the scroll zoom below, so zooming only works over the
            // view area.
            return; //クリックした時，touchがUnityのUI領域の上であったら何もしない
        }

        // 球座標系の回転
        if (Input.GetMouseButton(0))
        {
            cameraRotateWithMouse();
            displayAngle(); // 角度表示
        }


        // mouse scroll
        if (Input.GetAxis("Mouse ScrollWheel") < 0f)
        {
            // Scrolling down shrinks the orthographic size by 0.5 per frame, not below 1;
            // scrolling up grows it, up to 20.
            Camera.main.orthographicSize = Mathf.Max(Camera.main.orthographicSize - 0.5f, 1f);
        }
        if (Input.GetAxis("Mouse ScrollWheel") > 0f)
        {
            Camera.main.orthographicSize = Mathf.Min(Camera.main.orthographicSize + 0.5f, 20);
        }
    }

    /// <summary>
    /// Each drag frame turns the mouse delta into a small rotation of the camera's and the light's
    /// own orientations. It then derives each position from the new rotation, so each object stays
    /// distance away from Origin and faces it.
    /// </summary>
    public void cameraRotateWithMouse()
    {
        // mouse motion
        mouse = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y")) * Time.deltaTime * spinSpeed;

        // normalの時，Mouse Xが-1から1に増加するのに対して，Mouse Yは1から-1に増加する．
        // x, y を交換＋y を*= -1
        Quaternion cameraOrientation;
        // Mouse X becomes a turn about the local y axis, and negated Mouse Y becomes a turn about
        // the local x axis.
        Vector3 angular_velocity = new Vector3(-mouse.y, mouse.x, 0);

        // カメラの方向更新
        cameraOrientation = UpdateOrientation(mainCamera.transform.rotation, angular_velocity, 4);

        // 球座標系で，カメラの位置更新: r_vec = c_vec + distance * direction_vec where direction_vec = c_rot*(0,0,-1)
        Vector3 direction_vec = cameraOrientation * new Vector3(0, 0, -1);
        // The forward axis of the rotation points from the new position back to Origin, so the
        // camera keeps looking at Origin without a LookAt call.
        mainCamera.transform.position = originObject.transform.position + direction_vec * distance;
        mainCamera.transform.rotation = cameraOrientation;

        // DirectionalLightの方向更新
        cameraOrientation = UpdateOrientation(dlight.transform.rotation, angular_velocity, 4);

        // 球座標系で，DirectionalLightの位置更新: r_vec_d = c_vec + distance * direction_vec_d where direction_vec_d = c_rot*(0,0,-1)
        direction_vec = cameraOrientation * new Vector3(0, 0, -1);
        // The light gets the same angular velocity applied to its own rotation, so it turns along
        // with the camera from wherever it was pointing.
        dlight.transform.position = originObject.transform.position + direction_vec * distance;
        dlight.transform.rotation = cameraOrientation;
    }

    /// <summary>
    /// Rebuilds the angle text from the camera's offset to Origin. Theta is measured from the -z
    /// direction (0 to 180 degrees), and phi from +x within the xy plane.
    /// </summary>
    public void displayAngle()
    {
        // position
        var mainCamera = GameObject.Find("Main Camera");     // GameObjectを取得
        var originObj = GameObject.Find("Origin");     // GameObjectを取得
        var textObj = GameObject.Find("TextAngle");
        var text = textObj.GetComponent<Text>(); // Textコンポーネントを取得

        Vector3 localpos = (mainCamera.transform.position - originObj.transform.position);
        Vector3 localpos_x = new Vector3(localpos.x, localpos.y, 0);
        Vector3 base_z = new Vector3(0, 0, -1); //thetaの回転の基点
        Vector3 base_x = new Vector3(1, 0, 0); //phiの回転の基点
        float Theta = Vector3.Angle(localpos, base_z); // ０≦θ≦ π
        float Phi = Vector3.Angle(localpos_x, base_x); // ０≦Φ≦ 2π
        // Vector3.Angle only returns 0 to 180, so offsets with negative y are mirrored into
        // 180–360. For an offset of (0, -500, 0), theta is 90 and phi becomes 360 - 90 = 270.
        if (localpos.y < 0)
        {
            Phi = 360 - Phi;
        }
        // The 000.0 format pads to three integer digits, so 90 shows as 090.0.
        var angle = string.Format("theta = {0},   phi = {1}", Theta.ToString("000.0"), Phi.ToString("000.0"));
        text.text = angle;
    }

    //指定されたデルタ時間による，クォータニオンで表された回転角の更新
    //q = q + ( 1/2 * w * q ) * dt
    private static Quaternion UpdateOrientation(Quaternion q, Vector3 w, float dt)
    {
        // Takes a first-order step q + (q * w / 2) * dt, with w as a pure quaternion; multiplying
        // with q on the left applies w in local axes. With identity q, w = (0, 0.1, 0) and dt 4: a
        // = (0, 0.2, 0), q becomes (0, 0.2, 0, 1), which normalizes to about a 22.6 degree turn
        // about y.
        var a = w * (0.5f * dt);
        var b = q * new Quaternion(a.x, a.y, a.z, 0f);
        q = new Quaternion(q.x + b.x, q.y + b.y, q.z + b.z, q.w + b.w);
        // Normalizing after the addition keeps q a unit rotation; otherwise its length would grow
        // each frame.
        q.Normalize();
        return q;
    }


    //----------スライダー関係--------
    public void SliderControl(float newValue)
    {
        //カメラ方向の制御と原点への視線
        GameObject.Find("Main Camera"); // GameObjectを取得
        var originObj = GameObject.Find("Origin"); // GameObjectを取得
        var sliderThetaObj = GameObject.Find("SliderTheta"); // SliderObjを取得
        var sliderPhiObj = GameObject.Find("SliderPhi"); // SliderObjを取得
        

        // theta, phiはSliderから求める．
        var Theta = sliderThetaObj.GetComponent<Slider>().value / 180 * 3.14f; //ラジアン
        var Phi = sliderPhiObj.GetComponent<Slider>().value / 180 * 3.14f; // ラジアン 

        // 球座標系(原点originの)に対して距離distanceの位置player(カメラのある位置)
        float x;
        float y;
        // Theta 0 puts the camera on the -z side of Origin, the same reference displayAngle uses,
        // and theta 180 puts it on +z. Phi turns around z starting from +x.
        float z = -Mathf.Cos(Theta); //theta = 0(ｚ軸上方), theta = pi(ｚ軸下方)
        x = Mathf.Sin(Theta) * Mathf.Cos(Phi);
        y = Mathf.Sin(Theta) * Mathf.Sin(Phi);
        Vector3 normVec = new Vector3(x, y, z); //単位ベクトル
        // Uses the mainCamera and dlight fields cached in Start, so Start must have run before a
        // slider fires.
        mainCamera.transform.position = originObj.transform.position + normVec * distance;

        // カメラの方向
        mainCamera.transform.LookAt(originObj.transform.position);

        // DirectionalLight
        dlight.transform.position = mainCamera.transform.position + new Vector3(2, 4, 0);
        // The light goes back to the camera-offset placement used in Start, not onto the sphere.
        dlight.transform.LookAt(originObj.transform.position);

        // 数字表示
        displayAngle(); // 角度表示
    }

}
