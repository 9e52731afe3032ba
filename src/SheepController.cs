/*
 * Walks one sheep across the field at its speed. A sheep that comes from the left is counted once at
 * the fence (x = 0), read aloud, and calls in the next sheep; a sheep that starts right of the fence
 * (the cloud sheep) is never counted. Out of the camera's view, the sheep destroys itself.
 */
using UnityEngine;

//　ひつじスクリプト
public class SheepController : MonoBehaviour
{
    public float speed = 2.0f;                  // 移動速度（ワールド単位／秒）　マイナスは左へ

    const float FENCE_POSITION_X = 0.0f;        // 柵の位置

    private bool counted;                       // 数え済み（または数えないひつじ）

    /// <summary>
    /// オーバーライド　Unityリファレンス参照
    /// </summary>
    void Start()
    {
        //　ひつじの種類を特定し、未出現なら出現済みにします
        SheepType type = GlobalVariables.Manager.SpecifyMyType(this.gameObject);
        if (GlobalVariables.Sheep[(int)type].Collected == SheepCollection.LOCKED)
        {
            GlobalVariables.Sheep[(int)type].Collected = SheepCollection.SEEN;
        }

        //　柵より右から始まるひつじは数えません
        this.counted = this.transform.position.x >= SheepController.FENCE_POSITION_X;
    }

    /// <summary>
    /// アップデート　Unityリファレンス参照
    /// </summary>
    void Update()
    {
        this.transform.Translate(this.speed * Time.deltaTime, 0, 0);

        //　柵に着いたら数えて読み上げ、次のひつじを呼びます
        if (!this.counted && this.transform.position.x >= SheepController.FENCE_POSITION_X)
        {
            this.counted = true;
            GlobalVariables.SheepCount++;
            PlayerPrefs.SetInt("SHEEP_COUNT", GlobalVariables.SheepCount);
            GlobalVariables.Manager.ReadUpSheepCount();
            GlobalVariables.Manager.CreateSheep();
        }

        //　進む向きのカメラの外に出たら消えます
        float half = this.GetComponent<BoxCollider2D>().size.x * this.transform.localScale.x / 2.0f;
        float back = this.transform.position.x - (this.speed > 0 ? half : -half);
        float viewport = Camera.main.WorldToViewportPoint(new Vector3(back, 0, 0)).x;
        if ((this.speed > 0 && viewport > 1.0f) || (this.speed < 0 && viewport < 0.0f))
        {
            Destroy(this.gameObject);
        }
    }
}
