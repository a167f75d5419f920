using UnityEngine;

public class ReadText : MonoBehaviour
{

    public string[] textMessage;    // テキスト情報の配列
    public string[,] textWords;     // テキスト情報の配列
    int rowLength;                  // テキストファイルのカラム数
    int columnLength;               // テキストファイルの行数

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


}
