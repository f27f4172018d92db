/*
 * For the game-over scene: on start it activates the text and both buttons, and each public
 * handler loads one scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GAMEOVER : MonoBehaviour
{
    //GAME OVER，ボタン用オブジェクト型変数
    [SerializeField]
    public GameObject text;     //「GAME OVER!!」テキスト
    [SerializeField]
    public GameObject RetryButton;      //「もう一度」ボタン
    [SerializeField]
    public GameObject TitleButton;      //「タイトル」ボタン
   
    void Start()
    {
        //テキストやボタンをアクティブにする
        text.gameObject.SetActive(true);
        // Activating in Start means these objects may be left inactive in the scene and still
        // appear.
        RetryButton.gameObject.SetActive(true);
        TitleButton.gameObject.SetActive(true);
    }

    //「もう一度」ボタンを押したらmainが読み込まれる
    public void pushRetry()
    {
        SceneManager.LoadScene("main");
    }
    //「タイトル」ボタンを押したらTitleが読み込まれる
    public void pushTitle()
    {
        SceneManager.LoadScene("Title");
    }
}
