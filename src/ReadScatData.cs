using UnityEngine;
using UnityEngine.UI; // 名前空間UIを追加

public class ReadScatData : MonoBehaviour
{




    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //保存ボタン
    public void OnClick()
    {

    }

    public void SetIncidentArea()
    {

    }
}
