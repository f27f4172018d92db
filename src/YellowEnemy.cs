using UnityEngine;

public class YellowEnemy : MonoBehaviour
{
    private int speed;                                  //速度
    private const string MAIN_CAMERA = "MainCamera";    //メインカメラの名前
    private bool isRendered;                             //レンダリングされているならtrue

    // Start is called before the first frame update
    void Start()
    {
        isRendered = false;          
        //speedに0以上4未満の数字を代入
        speed = Random.Range(0, 4);
    }

    void FixedUpdate()
    {
        //レンダリングされているなら移動処理を行う
        if (isRendered)
        {
            //speed +7　で速く移動させる
            transform.Translate(Vector2.left * Time.deltaTime * (speed+7));
        }
    }

    //レンダリングされた時に呼ばれる
    void OnWillRenderObject()
    {
        //レンダリングしているのがメインカメラならtrue
        if (Camera.current.tag == MAIN_CAMERA)
        {
            // Movement starts only when the main camera first renders this enemy, and it is never
            // turned off.
            isRendered = true;
        }
    }
}
