/*
 * Moves a red enemy left once the main camera has rendered it, alternating half a second at the
 * inspector speed with half a second at a random faster speed.
 */
using UnityEngine;

public class RedEnemy : MonoBehaviour
{
    //赤色の敵のスクリプト
    public int speed;       
    /// <summary>
    /// Random.Range with ints excludes the upper bound, so this is 0 to 3 and the fast phase moves
    /// at 4 to 7 units per second.
    /// </summary>
    private int speed2;    
    private const string MAIN_CAMERA = "MainCamera";        //メインカメラの名前
    /// <summary>
    /// Set by OnWillRenderObject and never reset, so the enemy keeps moving after leaving view.
    /// </summary>
    private bool isRendered;            //レンダリングされているならtrue
    private float timer;                //タイマー

    // Start is called before the first frame update
    void Start()
    {
        timer = 0;                                      //タイマー
        isRendered = false;                             //レンダリングされているならtrue
        speed2 = Random.Range(0, 4);                    //速度
    }

    void FixedUpdate()
    {
        //レンダリングされているなら移動処理を行う
        if (isRendered)
        {
            //タイマーを増やす
            timer = timer + Time.deltaTime;
            //0.5秒間はspeedで移動
            if (timer <= 0.5f)
            {
                //左に移動
                transform.Translate(Vector2.left * Time.deltaTime * speed);
            }
            //1秒間はspeed2で移動
            else if(timer <= 1.0f)
            {
                //speed2 +4 で速く移動させる
                transform.Translate(Vector2.left * Time.deltaTime * (speed2+4));
            }
            //1秒経ったらタイマーをゼロに戻す
            else
            {
                //タイマーをゼロにする
                timer = 0;
            }
        }
    }

    //レンダリングされた時に呼ばれる
    void OnWillRenderObject()
    {
      //レンダリングしているのがメインカメラならtrue
        if (Camera.current.tag==MAIN_CAMERA)
        {
            isRendered = true;
        }
    }
}
