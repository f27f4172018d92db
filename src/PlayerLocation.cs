using UnityEngine;
using UnityEngine.UI;

public class PlayerLocation : MonoBehaviour
{
    //プレイヤーの位置
    private Slider location;               
    /// <summary>
    /// The slider's range must cover the player's x position plus 10.
    /// </summary>
    public GameObject player;
    public float pos;                  

    // Start is called before the first frame update
    void Start()
    {
        pos = 0;
        //Sliderを取得
        location = GetComponent<Slider>();
      
    }

    // Update is called once per frame
    void Update()
    {
        // Stops updating after the goal, because the player object has been destroyed by then.
        if (PlayerController.clearCheck)
        {
            return;
        }
        //プレイヤーの位置をスライダーに格納(追加している10は主人公のスタート位置が0)
        pos = player.transform.position.x + 10;
        //valueにposを入れる
        location.value = pos;
    }
}
