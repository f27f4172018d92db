/*
 * Activates the clear text and both buttons on start; the two public handlers, meant for button
 * clicks, each load one scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Clear : MonoBehaviour
{
    //clear，ボタン用オブジェクト型変数
    [SerializeField]
    public GameObject text;             //「clear!!」テキスト
    [SerializeField]
    public GameObject RetryButton;      //「もう一度」ボタン
    [SerializeField]
    public GameObject TitleButton;      //「タイトル」ボタン

    private void Start()
    {
        //テキストやボタンをアクティブにする
        text.gameObject.SetActive(true);		//「clear!!」テキスト
        RetryButton.gameObject.SetActive(true);		//「もう一度」ボタン
        TitleButton.gameObject.SetActive(true);		//「タイトル」ボタン
    }

    //「もう一度」ボタンを押したらmainが読み込まれる
    public void pushRetry()
    {
        // Loads by name, so "main" must be in the build's scene list.
        SceneManager.LoadScene("main");
    }
    //「タイトル」ボタンを押したらTitleが読み込まれる
    public void pushTitle()
    {
        SceneManager.LoadScene("Title");
    }
}
