/*
 * Runs the title screen: the start button shows a black image and begins a fade, Update raises its
 * alpha over about a second, then loads "sousa"; Exit quits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TitleManager : MonoBehaviour
{
    public Image Black; //フェード用画像
    public float Alpha; //フェード用アルファ
    public bool FadeOut;//フェードアウトするときにtrue

    //ゲーム開始時、フェードがしないように設定
    void Start()
    {
        FadeOut = false;
        Alpha = 0;
        Black.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        //フェードアウトさせる時
        if (FadeOut)
        {
            Black.gameObject.GetComponent<Image>().color = new Color(0, 0, 0, Alpha);
            // 1秒でアルファ値が1になる
            Alpha += Time.deltaTime;
            // アルファ値が1になったら画面遷移
            if (Alpha >= 1)
            {
                SceneManager.LoadScene("sousa");
            }
        }
    }

    // フェードアウトをはじめるメソッド　
    public void GameStartButton()
    {
        // Checking the image's active state means repeated clicks during the fade start nothing
        // new.
        if(!Black.gameObject.activeSelf)
        {
            Black.gameObject.SetActive(true);
            FadeOut = true;
        }

       
    }

    public void Exit()
    {
        // Application.Quit does nothing in the editor.
        Application.Quit();
    }
}
