/*
 * Shows or hides a set of colored x, y and z axis arrows built from cylinder primitives, following
 * the OriginAndAxes toggle. All pieces are parented under an EmptyAxes object, so hiding destroys
 * that one parent and showing creates it when absent. Each axis is a long shaft plus two short
 * slanted strokes meeting at its tip, with a text label near the far end of each segment. Start
 * forces the toggle on and builds the axes.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class DisplayAxes : MonoBehaviour
{
    GameObject parentAxisObj;
    // Start is called before the first frame update
    void Start()
    {
        // Runs once with the toggle's initial state, then forces the toggle on and runs again.
        ChangedCheckButton();
        var togobj = GameObject.Find("OriginAndAxes").GetComponent<Toggle>();
        togobj.isOn = true;
        ChangedCheckButton();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Reads the toggle directly by name, so the same method serves as the UI callback and as the
    /// call from Start.
    /// </summary>
    public void ChangedCheckButton()
    {
        if (GameObject.Find("OriginAndAxes").GetComponent<Toggle>().isOn)
        {
            Debug.Log("Now on");
            //軸を表示する
            make3axis();
        }
        else
        {
            Debug.Log("Now off");
            //軸を消す
            clear3axis();
        }
    }

    private void clear3axis()
    {
        parentAxisObj = GameObject.Find("EmptyAxes");
        if (parentAxisObj != null)
        {
            // Destroying the parent removes every cylinder and label beneath it.
            Destroy(parentAxisObj);
        }
    }

    private void make3axis()
    {
        parentAxisObj = GameObject.Find("EmptyAxes");
        // Reuses an existing EmptyAxes object; new arrows are added under it alongside any already
        // there.
        if (parentAxisObj == null)
        {
            parentAxisObj = new GameObject("EmptyAxes");
        }

        // position of start and end of the arrow
        Vector3 s1p, s2p;
        //色
        Color col;

        //小さい矢印の半径
        float margin_x = 0.3f;
        //矢の部分の長さ
        float arrow_len = 0.5f;
        //大きい矢印の長さ
        float axis_len = 15f;

        // x(red)
        col = new Color(1f, 0.5f, 0.5f, 1f);
        // main
        s1p = new Vector3(-2, 0, 0);
        // Each shaft starts 2 units on the negative side of Origin and ends at axis_len, so it is
        // 17 units long.
        s2p = new Vector3(axis_len, 0, 0);
        makeArrow(s1p, s2p, col, "x");
        // arrow
        s1p = new Vector3(axis_len, 0, 0);
        // Each head stroke runs from the tip back arrow_len along the axis and margin_x to the
        // side, and the two strokes form a V at the tip.
        s2p = new Vector3(axis_len - arrow_len, margin_x, 0);
        makeArrow(s1p, s2p, col, "");
        // arrow
        s1p = new Vector3(axis_len, 0, 0);
        s2p = new Vector3(axis_len - arrow_len, -margin_x, 0);
        makeArrow(s1p, s2p, col, "");

        // y(green)
        col = new Color(0.5f, 1f, 0.5f, 1f);
        // main
        s1p = new Vector3(0, -2, 0);
        s2p = new Vector3(0, axis_len, 0);
        makeArrow(s1p, s2p, col, "y");
        // arrow
        s1p = new Vector3(0, axis_len, 0);
        // The y head strokes are offset along x, so they lie in the xy plane, the same plane as
        // the x head.
        s2p = new Vector3(margin_x, axis_len - arrow_len, 0);
        makeArrow(s1p, s2p, col, "");
        // arrow
        s1p = new Vector3(0, axis_len, 0);
        s2p = new Vector3(-margin_x, axis_len - arrow_len, 0);
        makeArrow(s1p, s2p, col, "");


        // z(blue)
        col = new Color(0.5f, 0.5f, 1f, 1f);
        // main
        s1p = new Vector3(0, 0, -2);
        s2p = new Vector3(0, 0, axis_len);
        makeArrow(s1p, s2p, col, "z");
        // arrow
        s1p = new Vector3(0, 0, axis_len);
        // The z head strokes are offset along x, so they lie in the xz plane.
        s2p = new Vector3(margin_x, 0, axis_len - arrow_len);
        makeArrow(s1p, s2p, col, "");
        // arrow
        s1p = new Vector3(0, 0, axis_len);
        s2p = new Vector3(-margin_x, 0, axis_len - arrow_len);
        makeArrow(s1p, s2p, col, "");
    }

    /// <summary>
    /// Draws one straight segment from s1p to s2p as a thin cylinder and adds a label at 1.1 times
    /// s2p, even when lab is empty.
    /// </summary>
    private void makeArrow(Vector3 s1p, Vector3 s2p, Color col, string lab)
    {
        // 全体
        var parentAxisObj = GameObject.Find("EmptyAxes");

        // 2つの座標から求まる回転方向．cylinderの向きの単位ベクトルになる．
        Vector3 cylUVec = (s2p - s1p) / 2.0f;
        //２つの端点の中点，cylinderの中心になる．
        Vector3 cylCenterPos = (s1p + s2p) / 2.0f;

        // cylinderの開始位置
        var cylinder = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
        //固まって動くようにする．
        cylinder.transform.parent = parentAxisObj.transform;
        //以前の所属をキープ．常によく考える
        cylinder.transform.parent = parentAxisObj.transform;
        //座標
        cylinder.transform.position = cylCenterPos;
        //回転
        cylinder.transform.up = cylUVec;
        //大きさ（太さもだいじ：0.3)
        var localScale = new Vector3(0.3f, cylUVec.magnitude, 0.3f);
        // The Unity cylinder primitive is 2 units tall, so a y scale of half the segment length
        // gives the full length. For the x shaft, s2p - s1p is (17, 0, 0), the centre is (6.5, 0,
        // 0) and the y scale is 8.5.
        cylinder.transform.localScale = localScale;

        // 色を変える
        var cylinder_material = cylinder.GetComponent<Renderer>().material;
        // Setting through .material gives this cylinder its own material instance, so each color
        // change stays local to it.
        cylinder_material.color = col;

        // These Standard shader properties turn off metallic, gloss, specular highlights and
        // reflections, so the axis color looks flat.
        cylinder_material.SetInt("_SmoothnessTextureChannel", 1);
        cylinder_material.SetFloat("_Metallic", 0f);
        cylinder_material.SetFloat("_GlossMapScale", 0f);
        cylinder_material.SetFloat("_SpecularHighlights", 0f);
        cylinder_material.SetFloat("_GlossyReflections", 0f);
        //影を消します
        cylinder.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

        // ラベルの配置

        var label = new GameObject("emptylable");
        // The label sits at s2p scaled by 1.1 from the world origin, so the x shaft label lands at
        // (16.5, 0, 0), just past the tip.
        label.AddComponent<TextMeshPro>();
        //テキスト
        label.GetComponent<TextMeshPro>().text = lab;
        //テキストの大きさ
        label.GetComponent<RectTransform>().sizeDelta = new Vector2(1, 1);
        //文字サイズ
        label.GetComponent<TextMeshPro>().fontSize = 20;
        //配置
        label.GetComponent<RectTransform>().position = s2p * 1.1f;
        //軸の所属を明らかにする
        label.transform.SetParent(parentAxisObj.transform);
    }
}
