/*
 * Drives the player: each physics step moves it right and keeps the camera eight units ahead,
 * ground collisions set the two heights the arrow keys snap to, and the goal sets the static clear
 * flag before the player destroys itself. Enemy triggers cost a life through Life, which may set
 * the static game-over flag that makes every handler here stop and Update fade to black.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class PlayerController : MonoBehaviour
{
    public Image black;         //フェード用画像
    private float Alpha;        //フェード用アルファ
    public Text clear;                  //点滅処理
    public static bool clearCheck;      //ゴールをしたらtrue
    public AudioSource sound;           //効果音再生
    public AudioClip audio;             //効果音
    public int speed;                   //プレイヤーの移動速度
    /// <summary>
    /// Both stay 0 until the first ground collision, so an arrow press before landing snaps to y 0.
    /// </summary>
    private float pointUp;              //上に移動するときのyの座標
    private float pointDown;            //下に移動するときのyの座標
    public GameObject mainCamera;       //カメラフォロー
    public Life life;                   //ライフ
    private Rigidbody2D rigid;          
    private BoxCollider2D box;
    private Renderer renderer;          //点滅処理
   
    //他のスクリプトで参照する用
    public static bool GameOverFlag;      
   
    void Start()
    {
        
        Alpha = 0.0f;
        // Static fields survive scene loads, so both flags must be cleared here or a retry would
        // start already cleared or over.
        GameOverFlag = false;
        //clearのテキストを非アクティブ
        clear.gameObject.SetActive(false);

        //ゴールしたらクリアテキストを表示
        clearCheck = false;
        
        //AudioSourceを取得
        sound = GetComponent<AudioSource>();
        //Rigidvody2Dを取得
        rigid = GetComponent<Rigidbody2D>();
        //BoxColliderを取得する
        box = GetComponent<BoxCollider2D>();
        renderer = GetComponent<Renderer>();
    }

    void Update()
    {
        //ゲームオーバーの時フェードアウトしてゲームオーバーシーンを読み込む
        if(GameOverFlag)
        {
            // Alpha is applied before it is incremented, so the first faded frame is fully
            // transparent; after about one second the scene changes.
            black.gameObject.GetComponent<Image>().color = new Color(0, 0, 0, Alpha);
            // 1秒でアルファ値が1になる
            Alpha += Time.deltaTime;
            // アルファ値が1以上になったら
            if (Alpha >= 1)
            {
                SceneManager.LoadScene("Game over");
            }
            return;
        }
        //↑キーが押されたら画面の1番上に移動する(Groundが変わった時の移動)
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            transform.position = new Vector2(transform.position.x, pointUp);
            
        }
        //↓キーが押されたら画面の1番下に移動する(Groundが変わった時の移動)
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            transform.position = new Vector2(transform.position.x, pointDown);
            
        }       
    }

    void FixedUpdate()
    {
        if(GameOverFlag)
        {
            return;
        }
        //プレイヤーを右に移動
        transform.Translate(Vector2.right * Time.deltaTime * speed);
        //メインシーン用カメラが主人公を追う
        mainCamera.transform.position = new Vector3(transform.position.x + 8, 3.6f, -10);
        //メインシーン用カメラが900から動かなくなる
        if(mainCamera.transform.position.x >= 900)
        {
            // The camera is moved every physics step and then clamped, so once the player passes x
            // 892 the camera stays at 900 while the player keeps going.
            mainCamera.transform.position = new Vector3(900, 3.6f, -10);
        }

    }
    //主人公がオブジェクトに触れた時
    void OnCollisionEnter2D(Collision2D collision)
    {
        if(GameOverFlag)
        {
            return;
        }
        //Ground1に触れたら上に移動するときと下に移動するy座標を指定
        if (collision.gameObject.tag == "Ground1")
        {
            // The last ground touched decides the snap heights; on Ground1 up goes to 3.6 and down
            // to -2.3, on Ground3 down goes to 3.6.
            pointUp = 3.6f;
            pointDown = -2.3f;
            

        }
        if(collision.gameObject.tag == "Ground2")
        {
            pointUp = 9.6f;
            pointDown = -2.3f;
            
        }
        if (collision.gameObject.tag == "Ground3")
        {
            pointUp = 9.6f;
            pointDown = 3.6f;
            
        }
        if (collision.gameObject.tag == "goal")
        {
            //clearのテキストをアクティブ
            clear.gameObject.SetActive(true);
            //ゴールしたらクリアテキストを表示
            clearCheck = true;
			// Destroying the player also ends its coroutines and Update; Goal's timer keeps
			// running because clearCheck is static.
			Destroy (this.gameObject);
		
            
		}
	}
	void OnTriggerEnter2D(Collider2D col)
	{
        if (GameOverFlag)
        {
            return;
        }
        if (col.gameObject.tag == "Enemy")
        {
            life.DamegeLife();
            sound.clip = audio;         //soundにaudioを格納
            sound.Play();               //音の再生
            // Each hit starts another blink coroutine by name, and each one ends by setting the
            // layer back to Player.
            StartCoroutine("Damege");
        }
		
	}

    //点滅処理
    IEnumerator Damege()
    {
        //今のレイヤーを変更
        gameObject.layer = LayerMask.NameToLayer("PlayerDamege");
        //モデルの色を透明にする
        int count = 7;
        // Seven cycles of 0.05 s hidden and 0.05 s shown give about 0.7 seconds of blinking on the
        // PlayerDamege layer.
        while (count > 0)
        {
            renderer.material.color = new Color(1f, 1f, 1f, 0f);
            yield return new WaitForSeconds(0.05f);

            renderer.material.color = new Color(1f, 1f, 1f, 1f);
            yield return new WaitForSeconds(0.05f);
            count--;
        }
        //レイヤーを元に戻す
        gameObject.layer = LayerMask.NameToLayer("Player");
    }
}
