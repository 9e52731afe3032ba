/*
 * Runs the sheep-counting scene: Start wires the buttons, builds 17 catalogue icons from
 * GlobalVariables.Sheep and starts a spawn coroutine that picks one sheep type by chained random
 * rolls and instantiates it after that type's interval. Each Update drifts four clouds. While
 * input is enabled, it also turns a held click on a 2D collider into a sheep type. An uncollected
 * type opens the get dialog, which disables input until OnCloseButton marks it collected and flies
 * a particle to its icon, while catalogue icons open a read-only view of the same panel.
 * ReadUpSheepCount turns GlobalVariables.SheepCount into Japanese counting tokens, shows them and
 * plays one clip per token.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;

//　ゲームマネージャースクリプト
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Prefabs instantiated at the spawn point by CreateSheepWithDelay, where Normal is the
    /// fallback when every rarer roll fails, and by the test loop.
    /// </summary>
    public GameObject SheepObjectNormal;
    public GameObject SheepObjectBlack;
    public GameObject SheepObjectPink;
    public GameObject SheepObjectFemale;
    public GameObject SheepObjectChild;
    public GameObject SheepObjectBig;
    public GameObject SheepObjectMecha;
    public GameObject SheepObjectNaked;
    public GameObject SheepObjectTall;
    public GameObject SheepObjectSSR;
    public GameObject SheepObjectStealth;
    public GameObject SheepObjectSphere;
    public GameObject SheepObjectMonster;
    public GameObject SheepObjectSpeed;
    public GameObject SheepObjectGray;
    public GameObject SheepObjectClone;
    /// <summary>
    /// Scene object shown on the get dialog 0.8 s after it opens, flown along a path to the
    /// catalogue icon on close, then shrunk and hidden again.
    /// </summary>
    public GameObject SheepGetParticle;

    /// <summary>
    /// Four scene clouds moved and jittered by MoveCloud every frame; Start copies them into the
    /// cloud array, so all four must be assigned.
    /// </summary>
    public GameObject Cloud1;
    public GameObject Cloud2;
    public GameObject Cloud3;
    public GameObject Cloud4;
    /// <summary>
    /// Prefab instantiated by MoveCloud on a roll of roughly 1 in 600000 per frame, then placed
    /// just past the right screen edge.
    /// </summary>
    public GameObject CloudSheep;

    /// <summary>
    /// Shared by the get dialog and the catalogue view; its children Image_sheep, Text_explanation,
    /// Text_type, Text_file_no and Image_star1 to Image_star7 are found by name, so renaming them
    /// breaks the lookups.
    /// </summary>
    public GameObject SheepGetDialogPanel;          // 図鑑パネル

    public GameObject CloseButton;                  // 閉じるボタン
    public GameObject HomeButton;                   // ホームボタン（タイトルに戻る）
    /// <summary>
    /// Active exactly while flagKeyValid is false, kept in step by SetKeyValid.
    /// </summary>
    public GameObject KeyInvalidPanel;              // キー無効を示すパネル

    /// <summary>
    /// Needs a Text and an Animator with a sheep_reader state; ReadUpSheepCount writes the joined
    /// tokens here.
    /// </summary>
    public GameObject TextReader;                   // ひつじを数えるアニメーションに使用するオブジェクト
    /// <summary>
    /// Has children Text_number_numeric and Text_number_numeric2, which hold the old and new count
    /// for the number_scroll_change animation.
    /// </summary>
    public GameObject TextNumberNumeric;            // ヘッダーとして合計人数を数字表示するオブジェクト
    public GameObject MenuLeftArrowButton;          // メニュー左に移動ボタン
    public GameObject MenuRightArrowButton;         // メニュー右に移動ボタン


    /// <summary>
    /// Prefab copied once per reading by CheckAudioEnd, which plays each token clip on the copy's
    /// AudioSource and destroys the copy afterwards.
    /// </summary>
    public GameObject AudioSourceSheep;             // AudioSources TempSheepCountRead プレハブ

    private AudioSource audioSource;

    /// <summary>
    /// Index-aligned per-cloud state: cloudScale is a random-walked scale applied each frame and
    /// cloudSpeed the leftward step per frame in world units; both are filled in Start with the
    /// same length (4) as cloud.
    /// </summary>
    private GameObject[] cloud;
    private Vector3[] cloudScale;
    private float[] cloudSpeed;


    //　リストプレハブオブジェクト
    public GameObject ListItemPrefab;
    //　リストコンテンツオブジェクト
    public GameObject ListContentsObject;

    private int count;

    // ここから設定値
    const float SHEEP_POSITION_Y = 0.13f;

    /// <summary>
    /// Spawn point (-5, 0.13) shared by every sheep and by the cloud sheep before it is
    /// repositioned.
    /// </summary>
    const float SHEEP_POSITION_X = -5.0f;

    /// <summary>
    /// Viewport x bounds: a cloud whose right edge passes x &lt; 0 is respawned at x = 1, and
    /// OnCloseButton reuses them as screen edges for the start of the particle path.
    /// </summary>
    const float CLOUD_LEFT_MAX_VIEW_PORT = 0.0f;
    const float CLOUD_RIGHT_MAX_VIEW_PORT = 1.0f;

    /// <summary>
    /// Each ratio R is used as Random.value * R &gt; R - 1, that is Random.value &gt; 1 - 1/R,
    /// about a 1/R chance. Rolls are chained in CreateSheepWithDelay in its own order, so a type's
    /// real chance is also scaled by the misses before it; e.g. clone (R = 3) is only tried after
    /// female (R = 200) misses, about 199/200 × 1/3.
    /// </summary>
    const float NORMAL_SHEEP_RATIO = 100.0f;      // 通常のひつじ
    const float CLONE_SHEEP_RATIO = 3.0f;         // ドッペルゲンガー
    const float BLACK_SHEEP_RATIO = 30.0f;         // 黒ひつじ
    const float GRAY_SHEEP_RATIO = 50.0f;          // 灰色ひつじ
    const float PINK_SHEEP_RATIO = 100.0f;        // ぴんくのひつじ
    const float FEMALE_SHEEP_RATIO = 200.0f;        // メスひつじ
    const float CHILD_SHEEP_RATIO = 1000.0f;       // 子ひつじ
    const float BIG_SHEEP_RATIO = 2000.0f;        // 大きなひつじ
    const float MONSTER_SHEEP_RATIO = 2000.0f;    // 怪物みたいなひつじ
    const float TALL_SHEEP_RATIO = 3000.0f;       // 背の高いひつじ        
    const float NAKED_SHEEP_RATIO = 8000.0f;      // ハダカのひつじ
    const float MECHA_SHEEP_RATIO = 12000.0f;      // ロボット手ひつじ
    const float SPEED_SHEEP_RATIO = 15000.0f;     // 素早いひつじ
    const float SPHERE_SHEEP_RATIO = 20000.0f;    // 球体のひつじ
    const float STEALTH_SHEEP_RATIO = 40000.0f;   // 透明ひつじ
    const float SSR_SHEEP_RATIO = 100000.0f;       // SSRのひつじ
    const float CLOUD_SHEEP_RATIO = 600000.0f;     // 空に浮いているひつじ

    /// <summary>
    /// Bounds for the cloud scale random walk; a component outside them is nudged back by 0.01 per
    /// frame rather than clamped, so it can sit briefly beyond them.
    /// </summary>
    const float CLOUD_MAX_SCALE = 0.43f;
    const float CLOUD_MIN_SCALE = 0.30f;

    const float CLOUD_MAX_ANGLE = 3f;
    const float CLOUD_MIN_ANGLE = -3f;

    /// <summary>
    /// Count of Image_starN children (N from 1) that both dialogs reset to gray.
    /// </summary>
    const int MAX_STAR_COUNT = 7;   // レアレベル星の数
    // ここまで設定値

    //　タップひつじの種類
    private SheepType currentCatchType;
    /// <summary>
    /// Copy of currentCatchType taken at close time; marking the type collected and refreshing its
    /// icon after the flight read this copy.
    /// </summary>
    private SheepType currentCatchTypeSaved;
    /// <summary>
    /// NEW_GET while a get dialog is open, and list buttons are ignored in that state; CHECK marks
    /// the catalogue view and CLOSED is set by OnCloseButton.
    /// </summary>
    private SheepDialogType sheepDialogType;

    /// <summary>
    /// Gate for tap handling: GetPushEvent reports no press while false, so a held click cannot
    /// open a second dialog.
    /// </summary>
    private bool flagKeyValid = true;

    /// <summary>
    /// キー有効状態のセッター
    /// </summary>
    /// <param name="value"></param>
    public void SetKeyValid(bool value)
    {
        // Keeps the blocking panel in step with the flag.
        this.flagKeyValid = value;
        this.KeyInvalidPanel.SetActive(!this.flagKeyValid);
    }

    public bool GetKeyValid() { return this.flagKeyValid; }

    /// <summary>
    /// 初期化処理
    /// </summary>
    void Awake()
    {
        // グローバルからアクセスできるようにする
        GlobalVariables.Manager = this;
    }

    /// <summary>
    /// オーバーライド　Unityリファレンス参照
    /// </summary>
    void Start()
    {
        // Start runs before the first Update, so these arrays exist before MoveCloud indexes them.
        this.cloud = new GameObject[4];
        this.cloud[0] = Cloud1;
        this.cloud[1] = Cloud2;
        this.cloud[2] = Cloud3;
        this.cloud[3] = Cloud4;

        this.cloudScale = new Vector3[4];
        this.cloudSpeed = new float[4];
        for (int n = 0; n < 4; n++)
        {
            // The initial scale and speed last only until a cloud first leaves the left edge,
            // where MoveCloud rolls a new speed; the scale is random-walked from this value.
            this.cloudScale[n] = new Vector3(0.3806f, 0.3806f, 1f);
            this.cloudSpeed[n] = 0.003f;

        }

        //　グローバル変数初期化
        GlobalVariables.InitVariables();

        // Both header texts show the same count here, while ReadUpSheepCount later puts the
        // previous count in the first and the current one in the second. This must run after
        // InitVariables, which sets SheepCount.
        this.TextNumberNumeric.transform.Find("Text_number_numeric").GetComponent<TextMeshProUGUI>().text = GlobalVariables.SheepCount.ToString();
        this.TextNumberNumeric.transform.Find("Text_number_numeric2").GetComponent<TextMeshProUGUI>().text = GlobalVariables.SheepCount.ToString();

        //　ダイアログを非表示にしておく
        this.SheepGetDialogPanel.SetActive(false);
        // The particle stays hidden until SheepGetDialogDelayedParticleOn shows it.
        this.SheepGetParticle.SetActive(false);

        Button closeButton = this.CloseButton.GetComponent<Button>();
        closeButton.onClick.AddListener(() => { this.OnCloseButton(); });

        Button homeButton = this.HomeButton.GetComponent<Button>();
        homeButton.onClick.AddListener(() => { this.OnHomeButton(); });

        Button leftbutton = this.MenuLeftArrowButton.GetComponent<Button>();
        leftbutton.onClick.AddListener(() => { this.OnRightArrowButton(); });

        Button rightbutton = this.MenuRightArrowButton.GetComponent<Button>();
        rightbutton.onClick.AddListener(() => { this.OnLeftArrowButton(); });

        // 各ひつじの図鑑登録
        this.RegisterSheepType();

        // ひつじ生産開始
        this.CreateSheep();
    }

    /// <summary>
    /// アップデート　Unityリファレンス参照
    /// </summary>
	void Update()
    {
        // 空の雲の移動計算
        this.MoveCloud();

        // Null unless the left button is held, input is enabled and a 2D collider lies under the
        // pointer.
        GameObject obj = this.GetTapObject();
        if (obj)
        {
            // SpecifyMyType takes Substring(0, 7), which throws for names shorter than 7
            // characters, so colliders with such names, e.g. a 6-character one, are ignored.
            if (obj.name.Length < 7) { return; }
            //　ひつじの種類を特定します
            SheepType type = this.SpecifyMyType(obj);

            // Already collected types do nothing. For the others CreateSheepGetDialogBox disables
            // input at once, so holding the button over the sheep opens the dialog only once.
            if(GlobalVariables.Sheep[(int)type].Collected != SheepCollection.COLLECTED)
            {
                //　ダイアログ新規登録
                this.CreateSheepGetDialogBox(type);
            }
        }
    }

    /// <summary>
    /// ひつじダイアログ生成
    /// </summary>
    /// <param name="sheeptype">ひつじの種類</param>
    void CreateSheepGetDialogBox(SheepType sheeptype)
    {
        // Disabling input first blocks further taps, and setting NEW_GET blocks list selection,
        // until OnCloseButton.
        this.SetKeyValid(false);

        this.sheepDialogType = SheepDialogType.NEW_GET;
        this.SheepGetDialogPanel.SetActive(true);

        // Rebind resets the Canvas Animator so panel_popup plays from its start even if another
        // animation was mid-way.
        var canvas_obj = GameObject.Find("Canvas");
        canvas_obj.GetComponent<Animator>().Rebind();
        canvas_obj.GetComponent<Animator>().Play("panel_popup");

        Transform sheep_obj = this.SheepGetDialogPanel.transform.Find("Image_sheep");

        // The sprite is loaded from Resources by the type's SpriteName, and the white color undoes
        // the black silhouette a catalogue view of a SEEN type leaves on the same image.
        sheep_obj.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(GlobalVariables.Sheep[(int)sheeptype].SpriteName);
        sheep_obj.gameObject.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f);
        this.SheepGetDialogPanel.transform.Find("Text_explanation").GetComponent<Text>().text = "ゲットしたった！！！";
        this.SheepGetDialogPanel.transform.Find("Text_type").GetComponent<Text>().text = GlobalVariables.Sheep[(int)sheeptype].Name;
        // File numbers are 1-based: type index 0 shows File No.1.
        this.SheepGetDialogPanel.transform.Find("Text_file_no").GetComponent<Text>().text = "File No."+((int)sheeptype+1);

        // Stored for OnCloseButton, which copies it before marking the type collected.
        this.currentCatchType = sheeptype;
        // Started by name so that OnCloseButton can stop it with
        // StopCoroutine("SheepGetDialogStar"); this overload passes one argument, the sheep type.
        this.StartCoroutine("SheepGetDialogStar", sheeptype);
        this.StartCoroutine("SheepGetDialogDelayedParticleOn");
    }

    IEnumerator SheepGetDialogDelayedParticleOn()
    {
        // Waits 0.8 s, the same as the star coroutine's initial delay. It then resets the
        // particle's scale, which the shrink after an earlier flight leaves at 0.13, and places it
        // on the sheep image.
        Transform sheep_obj = this.SheepGetDialogPanel.transform.Find("Image_sheep");

        yield return new WaitForSeconds(0.8f);
        this.SheepGetParticle.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        this.SheepGetParticle.transform.position = sheep_obj.position;
        this.SheepGetParticle.SetActive(true);
    }
    /// <summary>
    /// Resets all stars to gray at angle 0, waits 0.8 s, lights stars 1 to Star one by one with a
    /// shrinking pop, then spins the lit stars for as long as it runs. Because the limit is checked
    /// after lighting, star 1 is lit even when Star is 0. The last loop has no exit, so it ends
    /// only when OnCloseButton stops it by name.
    /// </summary>
    IEnumerator SheepGetDialogStar(SheepType type)
    {
        int count = 1;
        float angle = 0f;

        // The angle is 0 here, so this also clears any spin left by an earlier get dialog.
        for (int n = 1; n <= GameManager.MAX_STAR_COUNT; n++)
        {
            this.SheepGetDialogPanel.transform.Find("Image_star" + n).GetComponent<Image>().sprite = Resources.Load<Sprite>("star_gray");
            Quaternion rotation = Quaternion.Euler(0f, 0f, angle);
            this.SheepGetDialogPanel.transform.Find("Image_star" + n).transform.rotation = rotation;
        }

        yield return new WaitForSeconds(0.8f);
        while (true)
        {

            GameObject obj = this.SheepGetDialogPanel.transform.Find("Image_star" + count).gameObject;
            var sc = obj.transform.localScale;

            this.SheepGetDialogPanel.transform.Find("Image_star" + count).GetComponent<Image>().sprite = Resources.Load<Sprite>("star");

            // Pop effect: from 4 times the current scale down in steps of half the scale; with
            // scale 1 that is 4, 3.5, … 1, seven steps of 0.01 s each.
            for (float scale = sc.x * 4;
                    scale >= sc.x;
                    scale -= (sc.x / 2.0f)
                )
            {
                obj.transform.localScale = new Vector3(scale, scale, sc.z);
                yield return new WaitForSeconds(0.01f);
            }
            // Forces scale 1 afterwards, whatever the star's scale was before the pop.
            obj.transform.localScale = new Vector3(1.0f, 1.0f, sc.z);
            // Stops after star number Star; count then holds how many stars the spin loop turns.
            if (count >= GlobalVariables.Sheep[(int)type].Star)
            {
                break;
            }
            count++;
        }

        while (true)
        {
            angle = 0;
            // Adds 8 degrees every 0.02 s. Euler angles wrap, so the 360000 limit only sets a long
            // cycle (45000 steps, about 15 minutes of waits) before a 1 s pause.
            while (angle < 360000)
            {
                for (int n = 1; n <= count; n++)
                {
                    Quaternion rotation = Quaternion.Euler(0f, 0f, angle);
                    this.SheepGetDialogPanel.transform.Find("Image_star" + n).transform.rotation = rotation;
                }
                yield return new WaitForSeconds(0.02f);
                angle += 8f;
            }
            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// ひつじダイアログ生成
    /// </summary>
    /// <param name="sheeptype">ひつじの種類</param>
    void CreateExplanationDialogBox(SheepType sheeptype, bool panel_on)
    {
        // Input stays off until OnCloseButton. panel_on tells whether the panel is already
        // showing, in which case the contents are swapped without replaying the popup animation.
        this.SetKeyValid(false);

        // CHECK leaves list buttons enabled, so another icon can replace the shown sheep while the
        // panel is open.
        this.sheepDialogType = SheepDialogType.CHECK;

        Transform sheep_obj = this.SheepGetDialogPanel.transform.Find("Image_sheep");

        // Reset to white first; only the SEEN branch below turns it black.
        sheep_obj.gameObject.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f);
        this.SheepGetDialogPanel.transform.Find("Text_file_no").GetComponent<Text>().text = "File No."+((int)sheeptype+1);

        // Three views by collection state: COLLECTED shows sprite, name and explanation; SEEN
        // shows the sprite as a black silhouette with the name hidden; LOCKED shows a placeholder
        // sprite. A value matching none of them keeps the previous texts and sprite.
        if (GlobalVariables.Sheep[(int)sheeptype].Collected == SheepCollection.COLLECTED)
        {
            sheep_obj.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(GlobalVariables.Sheep[(int)sheeptype].SpriteName);
            this.SheepGetDialogPanel.transform.Find("Text_explanation").GetComponent<Text>().text = GlobalVariables.Sheep[(int)sheeptype].Explanation;
            this.SheepGetDialogPanel.transform.Find("Text_type").GetComponent<Text>().text = GlobalVariables.Sheep[(int)sheeptype].Name;
        }
        else if (GlobalVariables.Sheep[(int)sheeptype].Collected == SheepCollection.SEEN)
        {
            sheep_obj.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(GlobalVariables.Sheep[(int)sheeptype].SpriteName);
            sheep_obj.gameObject.GetComponent<Image>().color = new Color(0f, 0f, 0f);
            this.SheepGetDialogPanel.transform.Find("Text_explanation").GetComponent<Text>().text = "まだゲットしていません";
            this.SheepGetDialogPanel.transform.Find("Text_type").GetComponent<Text>().text = "???";
        }
        else if (GlobalVariables.Sheep[(int)sheeptype].Collected == SheepCollection.LOCKED)
        {
            sheep_obj.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("question");
            this.SheepGetDialogPanel.transform.Find("Text_explanation").GetComponent<Text>().text = "まだ出現していません";
            this.SheepGetDialogPanel.transform.Find("Text_type").GetComponent<Text>().text = "???";
        }

        Vector3[] path = new Vector3[2];
        path[0].Set(GlobalVariables.SheepIcon[(int)sheeptype].transform.position.x, GlobalVariables.SheepIcon[(int)sheeptype].transform.position.y, 0);
        path[1].Set(this.SheepGetDialogPanel.transform.position.x, this.SheepGetDialogPanel.transform.position.y, this.SheepGetDialogPanel.transform.position.z);


        for (int n = 1; n <= GameManager.MAX_STAR_COUNT; n++)
        {
            this.SheepGetDialogPanel.transform.Find("Image_star" + n).GetComponent<Image>().sprite = Resources.Load<Sprite>("star_gray");
            this.SheepGetDialogPanel.transform.Find("Image_star" + n).transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            // Stars are lit only for collected types, up to their Star value; angles are reset
            // because a get dialog may have left them spinning.
            if (GlobalVariables.Sheep[(int)sheeptype].Collected == SheepCollection.COLLECTED && n <= GlobalVariables.Sheep[(int)sheeptype].Star)
            {
                this.SheepGetDialogPanel.transform.Find("Image_star" + n).GetComponent<Image>().sprite = Resources.Load<Sprite>("star");
            }
        }
        this.SheepGetDialogPanel.SetActive(true);

        // The popup animation plays only when the panel was hidden before this call.
        if (!panel_on)
        {
            var canvas_obj = GameObject.Find("Canvas");
            canvas_obj.GetComponent<Animator>().Rebind();
            canvas_obj.GetComponent<Animator>().Play("panel_popup_normal");
        }

    }

    /// <summary>
    /// プッシュイベント取得
    /// </summary>
    /// <returns>マウスボタン押下重続状態</returns>
    bool GetPushEvent()
    {
        // マウスのボタンを押し続けて取得。左クリック：0、右クリック：1、ホイールクリック：2
        bool push = Input.GetMouseButton(0);
        // Held, not just pressed: true on every frame the button is down, so Update acts on each
        // of those frames until input is disabled.
        if (push && this.GetKeyValid())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 押下したオブジェクトをチェックして取得する
    /// </summary>
    /// <returns>押下しているオブジェクト</returns>
    GameObject GetTapObject()
    {
        Vector3 tapPos;
        GameObject tapObject = null;

        // クリック位置取得
        tapPos = Input.mousePosition;

        // z = 10 is the distance from the camera that ScreenToWorldPoint uses; OverlapPoint takes
        // a Vector2, so only the resulting x and y matter.
        if (GetPushEvent())
        {
            // マウスをクリックした位置から、レイをHitさせる深さを取得する
            tapPos.z = 10.0f;
            // Main Camera から指定した深さまでにあるオブジェクトでクリックした位置にあるオブジェクトを取得
            var screenToWorldPointPosition = Camera.main.ScreenToWorldPoint(tapPos);

            // Returns a single collider at the point; when several overlap, only that one is used.
            var collider = Physics2D.OverlapPoint(screenToWorldPointPosition);   // ２D

            if (collider)
            {
                // そのオブジェクトを返す
                tapObject = collider.transform.gameObject;
            }
        }
        return tapObject;
    }

    /// <summary>
    /// ひつじの生成　生成直後にコルーチンの呼び出しを行う
    /// </summary>
    public void CreateSheep()
    {
        //　小ひつじ生成
        StartCoroutine("CreateSheepWithDelay");
    }

    /// <summary>
    /// コルーチン　ひつじの個体を計算する
    /// </summary>
    /// <returns></returns>
    IEnumerator CreateSheepWithDelay()
    {
        // The normal sheep is the default when every roll below fails, with its own appear
        // interval as the delay.
        GameObject saveObject = this.SheepObjectNormal;
        // The wait comes from the chosen type's SheepAppearInterval, so the delay before this
        // run's single spawn depends on the roll.
        float wait = GlobalVariables.Sheep[(int)SheepType.NORMAL_SHEEP].SheepAppearInterval;

        // Each branch draws a fresh Random.value and the first roll that passes wins, so later
        // types are only tried after all earlier ones miss. For female this needs value > 199/200,
        // about 0.5%.
        if (UnityEngine.Random.value * GameManager.FEMALE_SHEEP_RATIO > GameManager.FEMALE_SHEEP_RATIO - 1.0f)
        {
            saveObject = this.SheepObjectFemale;
            wait = GlobalVariables.Sheep[(int)SheepType.FEMALE_SHEEP].SheepAppearInterval;
        }
        else if (UnityEngine.Random.value * GameManager.CLONE_SHEEP_RATIO > GameManager.CLONE_SHEEP_RATIO - 1.0f)
        {
            saveObject = this.SheepObjectClone;
            wait = GlobalVariables.Sheep[(int)SheepType.CLONE_SHEEP].SheepAppearInterval;
        }
        else if (UnityEngine.Random.value * GameManager.BLACK_SHEEP_RATIO > GameManager.BLACK_SHEEP_RATIO - 1.0f)
        {
            saveObject = this.SheepObjectBlack;
            wait = GlobalVariables.Sheep[(int)SheepType.BLACK_SHEEP].SheepAppearInterval;
        }
        else if (UnityEngine.Random.value * GameManager.GRAY_SHEEP_RATIO > GameManager.GRAY_SHEEP_RATIO - 1.0f)
        {
            saveObject = this.SheepObjectGray;
            wait = GlobalVariables.Sheep[(int)SheepType.GRAY_SHEEP].SheepAppearInterval;
        }
        else if (UnityEngine.Random.value * GameManager.PINK_SHEEP_RATIO > GameManager.PINK_SHEEP_RATIO - 1.0f)
        {
            saveObject = this.SheepObjectPink;
            wait = GlobalVariables.Sheep[(int)SheepType.PINK_SHEEP].SheepAppearInterval;
        }
        else if (UnityEngine.Random.value * GameManager.CHILD_SHEEP_RATIO > GameManager.CHILD_SHEEP_RATIO - 1.0f)
        {
            saveObject = this.SheepObjectChild;
            wait = GlobalVariables.Sheep[(int)SheepType.CHILD_SHEEP].SheepAppearInterval;
        }
        else if (UnityEngine.Random.value * GameManager.BIG_SHEEP_RATIO > GameManager.BIG_SHEEP_RATIO - 1.0f)
        {
            saveObject = this.SheepObjectBig;
            wait = GlobalVariables.Sheep[(int)SheepType.BIG_SHEEP].SheepAppearInterval;
        }
        else if (UnityEngine.Random.value * GameManager.MONSTER_SHEEP_RATIO > GameManager.MONSTER_SHEEP_RATIO - 1.0f)
        {
            saveObject = this.SheepObjectMonster;
            wait = GlobalVariables.Sheep[(int)SheepType.MONSTER_SHEEP].SheepAppearInterval;
        }
        else if (UnityEngine.Random.value * GameManager.TALL_SHEEP_RATIO > GameManager.TALL_SHEEP_RATIO - 1.0f)
        {
            saveObject = this.SheepObjectTall;
            wait = GlobalVariables.Sheep[(int)SheepType.TALL_SHEEP].SheepAppearInterval;
        }
        else if (UnityEngine.Random.value * GameManager.STEALTH_SHEEP_RATIO > GameManager.STEALTH_SHEEP_RATIO - 1.0f)
        {
            // Stealth (R = 40000) is rolled before sphere, speed, mecha, naked and SSR, so the
            // order of this chain, not the size of R, decides which type is tried first.
            saveObject = this.SheepObjectStealth;
            wait = GlobalVariables.Sheep[(int)SheepType.STEALTH_SHEEP].SheepAppearInterval;
        }
        else if (UnityEngine.Random.value * GameManager.SPHERE_SHEEP_RATIO > GameManager.SPHERE_SHEEP_RATIO - 1.0f)
        {
            saveObject = this.SheepObjectSphere;
            wait = GlobalVariables.Sheep[(int)SheepType.SPHERE_SHEEP].SheepAppearInterval;
        }
        else if (UnityEngine.Random.value * GameManager.SPEED_SHEEP_RATIO > GameManager.SPEED_SHEEP_RATIO - 1.0f)
        {
            saveObject = this.SheepObjectSpeed;
            wait = GlobalVariables.Sheep[(int)SheepType.SPEED_SHEEP].SheepAppearInterval;
        }
        else if (UnityEngine.Random.value * GameManager.MECHA_SHEEP_RATIO > GameManager.MECHA_SHEEP_RATIO - 1.0f)
        {
            saveObject = this.SheepObjectMecha;
            wait = GlobalVariables.Sheep[(int)SheepType.MECHA_SHEEP].SheepAppearInterval;
        }
        else if (UnityEngine.Random.value * GameManager.NAKED_SHEEP_RATIO > GameManager.NAKED_SHEEP_RATIO - 1.0f)
        {
            saveObject = this.SheepObjectNaked;
            wait = GlobalVariables.Sheep[(int)SheepType.NAKED_SHEEP].SheepAppearInterval;
        }
        else if (UnityEngine.Random.value * GameManager.SSR_SHEEP_RATIO > GameManager.SSR_SHEEP_RATIO - 1.0f)
        {
            // SSR is the last roll; if it also misses, the normal sheep chosen at the top is
            // spawned.
            saveObject = this.SheepObjectSSR;
            wait = GlobalVariables.Sheep[(int)SheepType.SSR_SHEEP].SheepAppearInterval;
        }

        //　計算された通常ひつじから、出現間隔（待ち時間）秒まっています
        yield return new WaitForSeconds(wait);

        //　計算されたひつじを出現させます
        Instantiate(saveObject, new Vector3(GameManager.SHEEP_POSITION_X, GameManager.SHEEP_POSITION_Y, 0.0f), Quaternion.identity);
    }

    /* ------------------------------------------------------------------------------------------------------- 
     * 空雲移動
     */
    void MoveCloud()
    {
        // Runs every frame from Update; movement steps are per frame, not scaled by time, so cloud
        // speed follows the frame rate.
        for (int i = 0; i < 4; ++i)
        {
            // Half the sprite width, so position + width is the cloud's right edge for the
            // off-screen test, and the respawn sits fully past the right edge.
            float width = this.cloud[i].GetComponent<SpriteRenderer>().bounds.size.x / 2.0f;
            // カメラ位置より左の場合
            if (Camera.main.WorldToViewportPoint(this.cloud[i].transform.position + new Vector3(width, 0, 0)).x < CLOUD_LEFT_MAX_VIEW_PORT)
            {
                // Respawns just beyond the right edge at a random viewport height from 0.75 to
                // 1.0, the top quarter, with a new speed from 0.001 to 0.003 per frame.
                Vector3 v = Camera.main.ViewportToWorldPoint(new Vector3(GameManager.CLOUD_RIGHT_MAX_VIEW_PORT, Random.value * 0.25f + (1.0f - 0.25f), 0.0f));
                this.cloud[i].transform.position = new Vector3(v.x + width, v.y, 0.0f);
                this.cloudSpeed[i] = Random.value * 0.002f + 0.001f;
            }

            //　雲の動き。右から左へ移動
            this.cloud[i].transform.Translate(-this.cloudSpeed[i], 0, 0);
            // Random walk of up to ±0.0005 per axis per frame; the checks below push a component
            // back by 0.01 once it leaves 0.30 to 0.43.
            this.cloudScale[i] = this.cloudScale[i] + new Vector3(Random.value * 0.001f - 0.0005f, Random.value * 0.001f - 0.0005f, 0f);
            if (this.cloudScale[i].x > GameManager.CLOUD_MAX_SCALE)
            {
                this.cloudScale[i].x -= 0.01f;
            }
            if (this.cloudScale[i].x < GameManager.CLOUD_MIN_SCALE)
            {
                this.cloudScale[i].x += 0.01f;
            }
            if (this.cloudScale[i].y > GameManager.CLOUD_MAX_SCALE)
            {
                this.cloudScale[i].y -= 0.01f;
            }
            if (this.cloudScale[i].y < GameManager.CLOUD_MIN_SCALE)
            {
                this.cloudScale[i].y += 0.01f;
            }

            this.cloud[i].transform.localScale = this.cloudScale[i];
            // Each frame replaces the rotation with a fresh tiny z angle under ±0.005 degrees, so
            // rotation never accumulates.
            this.cloud[i].transform.rotation = Quaternion.Euler(0f, 0f, Random.value * 0.01f - 0.005f);
            if (this.cloud[i].transform.rotation.z > CLOUD_MAX_ANGLE)
            {
                this.cloud[i].transform.rotation = Quaternion.Euler(0f, 0f, CLOUD_MAX_ANGLE - 0.02f);
            }
            if (this.cloud[i].transform.rotation.z < CLOUD_MIN_ANGLE)
            {
                this.cloud[i].transform.rotation = Quaternion.Euler(0f, 0f, CLOUD_MIN_ANGLE + 0.02f);
            }

        }
        //　空飛ぶ雲生成
        if (UnityEngine.Random.value * GameManager.CLOUD_SHEEP_RATIO >= GameManager.CLOUD_SHEEP_RATIO - 1.0f)
        {
            // The roll passes when Random.value >= 1 - 1/600000, about once per 600000 frames. The
            // sheep spawns at the sheep spawn point and is then moved just past the right edge in
            // the top quarter, like a respawned cloud.
            var tmpSheep = Instantiate(this.CloudSheep, new Vector3(GameManager.SHEEP_POSITION_X, GameManager.SHEEP_POSITION_Y, 0.0f), Quaternion.identity);

            float width = tmpSheep.GetComponent<SpriteRenderer>().bounds.size.x / 2.0f;
            Vector3 v = Camera.main.ViewportToWorldPoint(new Vector3(GameManager.CLOUD_RIGHT_MAX_VIEW_PORT, Random.value * 0.25f + (1.0f - 0.25f), 0.0f));
            tmpSheep.transform.position = new Vector3(v.x + width, v.y, 0.0f);
        }

    }
    /// <summary>
    /// Builds one list item per catalogue entry (indices 0 to 16) under ListContentsObject and
    /// stores it in GlobalVariables.SheepIcon, which the dialogs and the collect animation later
    /// read by type index. It must run after InitVariables, since it reads each entry's Collected
    /// state.
    /// </summary>
    void RegisterSheepType()
    {
        // Hue starts at 0.72 and drops 0.04 per item, so item 17 gets 0.08; saturation and value
        // stay fixed.
        float h = 0.72f;
        for (int n = 0; n < 17; n++)
        {
            GlobalVariables.SheepIcon[n] = Instantiate(this.ListItemPrefab);
            // SetParent with worldPositionStays false keeps the prefab's local layout under the
            // list content.
            GlobalVariables.SheepIcon[n].transform.SetParent(this.ListContentsObject.transform, false);

            float s = 0.8f;
            float v = 0.9f;
            GlobalVariables.SheepIcon[n].GetComponent<Image>().color = Color.HSVToRGB(h, s, v);
            h -= 0.04f;
            Button obj = GlobalVariables.SheepIcon[n].GetComponent<Button>();
            // The for variable is shared by all the lambdas, so copying it gives each button its
            // own index.
            int temp = n;
            obj.onClick.AddListener(() => { this.OnSelectSheepButton(temp); });

            // 1-based, zero-padded label: index 0 shows No.001.
            GlobalVariables.SheepIcon[n].transform.Find("Text").GetComponent<Text>().text = "No." + (n + 1).ToString("000");

            // LOCKED shows a lock sprite, SEEN the sheep sprite tinted black, and any other state
            // the sheep sprite untinted.
            if (GlobalVariables.Sheep[n].Collected == SheepCollection.LOCKED)
            {
                GlobalVariables.SheepIcon[n].transform.Find("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("Locked");
            }
            else if (GlobalVariables.Sheep[n].Collected == SheepCollection.SEEN)
            {
                GlobalVariables.SheepIcon[n].transform.Find("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>(GlobalVariables.Sheep[n].SpriteName);
                GlobalVariables.SheepIcon[n].transform.Find("Image").GetComponent<Image>().color = new Color(0f, 0f, 0f);
            }
            else
            {
                GlobalVariables.SheepIcon[n].transform.Find("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>(GlobalVariables.Sheep[n].SpriteName);
            }

        }
    }

    /// <summary>
    /// Opens the catalogue view for icon n unless a get dialog is showing; indices 17 and above are
    /// ignored.
    /// </summary>
    void OnSelectSheepButton(int n)
    {
        if (n >= 17) { return; }

        // ゲット説明ダイヤログが出ていない　かつ、触っているひつじが出現済み
        if(this.sheepDialogType != SheepDialogType.NEW_GET) 
        {
            // ゲット図鑑ダイヤログ編集
            this.CreateExplanationDialogBox((SheepType)n,this.SheepGetDialogPanel.activeInHierarchy);
        }

    }

    void OnRightArrowButton()
    {
        // Slides the list content back to local x = 0 over 0.8 s.
        iTween.MoveTo(ListContentsObject, iTween.Hash("x", 0.0f, "islocal", true,
                   "time", 0.8f, "easetype", iTween.EaseType.easeOutSine));
    }
    void OnLeftArrowButton()
    {
        // The target is minus the content's sizeDelta.x, so the content slides left by that amount
        // over 0.8 s; e.g. sizeDelta.x 2000 ends at x = -2000.
        float x = -ListContentsObject.transform.GetComponent<RectTransform>().sizeDelta.x;
        iTween.MoveTo(ListContentsObject, iTween.Hash("x", x, "islocal", true,
                   "time", 0.8f, "easetype", iTween.EaseType.easeOutSine));
    }

    /// <summary>
    /// Loads the scene named Title in place of this one.
    /// </summary>
    void OnHomeButton()
    {
        //　タイトル画面に戻る
        SceneManager.LoadScene("Title");
    }

    /// <summary>
    /// Shared close path for both dialog modes: it re-enables input, plays the close animation and
    /// hides the panel 0.5 s later. For a get dialog it also stops the star spin, marks the type
    /// collected and flies the particle to its icon, which is refreshed when that flight completes.
    /// </summary>
    void OnCloseButton()
    {
        this.SetKeyValid(true);
        // Snapshot read by the flight-complete coroutine, which runs after the animation.
        this.currentCatchTypeSaved = this.currentCatchType;
        var canvas_obj = GameObject.Find("Canvas");
        canvas_obj.GetComponent<Animator>().Rebind();
        canvas_obj.GetComponent<Animator>().Play("panel_close_normal");
        if (this.sheepDialogType != SheepDialogType.NEW_GET)
        {
            this.sheepDialogType = SheepDialogType.CLOSED;
            this.StartCoroutine("PanelCloseDelayed");
        }
        else
        {
            this.sheepDialogType = SheepDialogType.CLOSED;
            this.StartCoroutine("PanelCloseDelayed");
            this.StopCoroutine("SheepGetDialogStar");

            // Collected is set here at close time, not when the sheep is tapped, so until then the
            // type still counts as new.
            if (GlobalVariables.Sheep[(int)this.currentCatchTypeSaved].Collected != SheepCollection.COLLECTED)
            {
                GlobalVariables.Sheep[(int)this.currentCatchTypeSaved].Collected = SheepCollection.COLLECTED;

                //　粒子を発生させ、ひつじを図鑑まで動かす
                this.SheepGetParticle.SetActive(true);

                //　２つのパスコントロールポイント
                Vector3[] path = new Vector3[2];

                // The flight starts near the edge opposite the icon: an icon at negative world x
                // starts the path at 90% of the right edge's x, otherwise at 90% of the left
                // edge's x, with y = 0.
                if (GlobalVariables.SheepIcon[(int)this.currentCatchTypeSaved].transform.position.x < 0){
                    var v = Camera.main.ViewportToWorldPoint(new Vector3(GameManager.CLOUD_RIGHT_MAX_VIEW_PORT, 0.0f, 0.0f));
                    path[0].Set(v.x * 0.9f, 0.0f,0);
                }else{
                    var v = Camera.main.ViewportToWorldPoint(new Vector3(GameManager.CLOUD_LEFT_MAX_VIEW_PORT, 0.0f, 0.0f));
                    path[0].Set(v.x * 0.9f, 0.0f, 0);
                }
                // The path ends at the icon's current world position; currentCatchType still
                // equals the saved value at this point.
                path[1].Set(GlobalVariables.SheepIcon[(int)this.currentCatchTypeSaved].transform.position.x, GlobalVariables.SheepIcon[(int)this.currentCatchType].transform.position.y, 0);

                // iTween calls CompleteSheepGetParticleAnimation on this object when the 0.8 s
                // flight ends.
                iTween.MoveTo(SheepGetParticle, iTween.Hash("path", path, "time", 0.8f, "easetype", iTween.EaseType.easeOutSine,
                        "oncomplete", "CompleteSheepGetParticleAnimation", "oncompletetarget", this.gameObject));
            }
        }
    }

    IEnumerator PanelCloseDelayed()
    {

        // The 0.5 s delay lets panel_close_normal play before the panel is deactivated.
        yield return new WaitForSeconds(0.5f);

        this.SheepGetDialogPanel.SetActive(false);
    }

    /// <summary>
    /// Called by iTween by name at the end of the flight; it only starts the shrink coroutine.
    /// </summary>
    void CompleteSheepGetParticleAnimation()
    {
        StartCoroutine("CompleteSheepGetParticleAnimation2nd");
    }

    IEnumerator CompleteSheepGetParticleAnimation2nd()
    {

        // Shrinks by 0.03 per frame over 30 frames, ending at scale 0.13 (1 - 29 × 0.03) before
        // the particle is hidden; the delayed particle-on resets it to 1.
        float size = 1f;
        for (int n = 0; n < 30; n++)
        {
            this.SheepGetParticle.transform.localScale = new Vector3(size, size, size);
            size = size - 0.03f;
            yield return new WaitForEndOfFrame();
        }

        // The icon now shows the full-color sprite in place of the lock or silhouette set by
        // RegisterSheepType.
        GlobalVariables.SheepIcon[(int)this.currentCatchTypeSaved].transform.Find("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>(GlobalVariables.Sheep[(int)this.currentCatchTypeSaved].SpriteName);
        GlobalVariables.SheepIcon[(int)this.currentCatchTypeSaved].transform.Find("Image").GetComponent<Image>().color = new Color(1f, 1f, 1f);
        // Deactivating and then activating Glow makes its components go through OnEnable again.
        GlobalVariables.SheepIcon[(int)this.currentCatchTypeSaved].transform.Find("Glow").gameObject.SetActive(false);
        GlobalVariables.SheepIcon[(int)this.currentCatchTypeSaved].transform.Find("Glow").gameObject.SetActive(true);
        this.SheepGetParticle.SetActive(false);
    }
    /// <summary>
    /// ひつじの種類を特定します
    /// </summary>
    /// <param name="obj"></param>
    /// <returns>ひつじの種類</returns>
    public SheepType SpecifyMyType(GameObject obj)
    {
        // This default stays when no prefix matches. The checks read up to 7 characters, so the
        // caller must pass a name of length 7 or more, which Update ensures.
        SheepType type = SheepType.NORMAL_SHEEP;
        // All 17 passes test the same name, so the result equals that of a single pass.
        for(int i=0;i<17; i++) {
            // The big_ test stands apart from the chain below; no later prefix also starts with
            // big, so a big_ name keeps BIG_SHEEP.
            if (obj.name.Substring(0, 4) == "big_")
            {
                type = SheepType.BIG_SHEEP;
            }
            if (obj.name.Substring(0, 6) == "clone_")
            {
                type = SheepType.CLONE_SHEEP;
            }
            else if (obj.name.Substring(0, 6) == "child_")
            {
                type = SheepType.CHILD_SHEEP;
            }
            else if (obj.name.Substring(0, 5) == "tall_")
            {
                type = SheepType.TALL_SHEEP;
            }
            else if (obj.name.Substring(0, 7) == "sphere_")
            {
                type = SheepType.SPHERE_SHEEP;
            }
            else if (obj.name.Substring(0, 6) == "mecha_")
            {
                type = SheepType.MECHA_SHEEP;
            }
            else if (obj.name.Substring(0, 7) == "monster")
            {
                // A seven-letter prefix without an underscore, so any name starting with monster
                // matches; stealth below works the same way.
                type = SheepType.MONSTER_SHEEP;
            }
            else if (obj.name.Substring(0, 6) == "speed_")
            {
                type = SheepType.SPEED_SHEEP;
            }
            else if (obj.name.Substring(0, 4) == "SSR_")
            {
                type = SheepType.SSR_SHEEP;
            }
            else if (obj.name.Substring(0, 6) == "naked_")
            {
                type = SheepType.NAKED_SHEEP;
            }
            else if (obj.name.Substring(0, 6) == "cloud_")
            {
                type = SheepType.CLOUD_SHEEP;
            }
            else if(obj.name.Substring(0,7) == "normal_")
            {
                type = SheepType.NORMAL_SHEEP;
            }
            else if (obj.name.Substring(0, 7) == "female_")
            {
                type = SheepType.FEMALE_SHEEP;
            }
            else if (obj.name.Substring(0, 6) == "black_")
            {
                type = SheepType.BLACK_SHEEP;
            }
            else if (obj.name.Substring(0, 5) == "pink_")
            {
                type = SheepType.PINK_SHEEP;
            }
            else if (obj.name.Substring(0, 5) == "gray_")
            {
                type = SheepType.GRAY_SHEEP;
            }else if (obj.name.Substring(0,7) == "stealth") {
                type = SheepType.STEALTH_SHEEP;
            }
        }
        return type;
    }

    /// <summary>
    /// 仮実装 各ひつじの出現チェック
    /// </summary>
    /// <returns></returns>
    IEnumerator test()
    {
        // Loops forever, spawning a fixed sequence of sheep (gray twice per cycle) at the spawn
        // point with 1.2 s between most spawns, 0.2 s after speed and 2.2 s after monster and
        // mecha; it runs only if started with StartCoroutine("test").
        while (true)
        {
            Instantiate(this.SheepObjectChild, new Vector3(GameManager.SHEEP_POSITION_X, GameManager.SHEEP_POSITION_Y, 0.0f), Quaternion.identity);
            yield return new WaitForSeconds(1.2f);

            Instantiate(this.SheepObjectBig, new Vector3(GameManager.SHEEP_POSITION_X, GameManager.SHEEP_POSITION_Y, 0.0f), Quaternion.identity);
            yield return new WaitForSeconds(1.2f);

            Instantiate(this.SheepObjectTall, new Vector3(GameManager.SHEEP_POSITION_X, GameManager.SHEEP_POSITION_Y, 0.0f), Quaternion.identity);
            yield return new WaitForSeconds(1.2f);

            Instantiate(this.SheepObjectStealth, new Vector3(GameManager.SHEEP_POSITION_X, GameManager.SHEEP_POSITION_Y, 0.0f), Quaternion.identity);
            yield return new WaitForSeconds(1.2f);

            Instantiate(this.SheepObjectSphere, new Vector3(GameManager.SHEEP_POSITION_X, GameManager.SHEEP_POSITION_Y, 0.0f), Quaternion.identity);
            yield return new WaitForSeconds(1.2f);

            Instantiate(this.SheepObjectSpeed, new Vector3(GameManager.SHEEP_POSITION_X, GameManager.SHEEP_POSITION_Y, 0.0f), Quaternion.identity);
            yield return new WaitForSeconds(0.2f);

            Instantiate(this.SheepObjectMonster, new Vector3(GameManager.SHEEP_POSITION_X, GameManager.SHEEP_POSITION_Y, 0.0f), Quaternion.identity);
            yield return new WaitForSeconds(2.2f);

            Instantiate(this.SheepObjectGray, new Vector3(GameManager.SHEEP_POSITION_X, GameManager.SHEEP_POSITION_Y, 0.0f), Quaternion.identity);
            yield return new WaitForSeconds(1.2f);

            Instantiate(this.SheepObjectPink, new Vector3(GameManager.SHEEP_POSITION_X, GameManager.SHEEP_POSITION_Y, 0.0f), Quaternion.identity);
            yield return new WaitForSeconds(1.2f);

            Instantiate(this.SheepObjectBlack, new Vector3(GameManager.SHEEP_POSITION_X, GameManager.SHEEP_POSITION_Y, 0.0f), Quaternion.identity);
            yield return new WaitForSeconds(1.2f);

            Instantiate(this.SheepObjectNormal, new Vector3(GameManager.SHEEP_POSITION_X, GameManager.SHEEP_POSITION_Y, 0.0f), Quaternion.identity);
            yield return new WaitForSeconds(1.2f);

            Instantiate(this.SheepObjectFemale, new Vector3(GameManager.SHEEP_POSITION_X, GameManager.SHEEP_POSITION_Y, 0.0f), Quaternion.identity);
            yield return new WaitForSeconds(1.2f);

            Instantiate(this.SheepObjectGray, new Vector3(GameManager.SHEEP_POSITION_X, GameManager.SHEEP_POSITION_Y, 0.0f), Quaternion.identity);
            yield return new WaitForSeconds(1.2f);

            Instantiate(this.SheepObjectSSR, new Vector3(GameManager.SHEEP_POSITION_X, GameManager.SHEEP_POSITION_Y, 0.0f), Quaternion.identity);
            yield return new WaitForSeconds(1.2f);

            Instantiate(this.SheepObjectMecha, new Vector3(GameManager.SHEEP_POSITION_X, GameManager.SHEEP_POSITION_Y, 0.0f), Quaternion.identity);
            yield return new WaitForSeconds(2.2f);

            Instantiate(this.SheepObjectNaked, new Vector3(GameManager.SHEEP_POSITION_X, GameManager.SHEEP_POSITION_Y, 0.0f), Quaternion.identity);
            yield return new WaitForSeconds(1.2f);
        }
    }

    /// <summary>
    /// Signature of the completion callback that CheckAudioEnd calls after the last clip.
    /// </summary>
    public delegate void functionType();

    /// <summary>
    /// Reads GlobalVariables.SheepCount as it stands; the header shows SheepCount - 1 scrolling to
    /// SheepCount, so the current value is treated as the count just reached.
    /// </summary>
    public void ReadUpSheepCount()
    {
        string str = string.Empty;

        // The token list is used twice: joined without spaces for the text display, and passed
        // whole to CheckAudioEnd for playback.
        var kotoba = MakeString();

        foreach (var temp in kotoba)
        {
            str += temp;
        }

        //　メーターを１つ動かしてくれます
        this.TextNumberNumeric.GetComponent<Animator>().Rebind();
        this.TextNumberNumeric.GetComponent<Animator>().Play("number_scroll_change");
        // Previous and current counts fill the two scrolling texts; e.g. SheepCount 42 shows 41
        // and 42.
        this.TextNumberNumeric.transform.Find("Text_number_numeric").GetComponent<TextMeshProUGUI>().text = (GlobalVariables.SheepCount - 1).ToString();
        this.TextNumberNumeric.transform.Find("Text_number_numeric2").GetComponent<TextMeshProUGUI>().text = GlobalVariables.SheepCount.ToString();

        this.TextReader.GetComponent<Text>().text = str;
        this.TextReader.GetComponent<Animator>().Rebind();
        this.TextReader.GetComponent<Animator>().Play("sheep_reader");

        // The callback is empty. Playback runs in the background, and readings started close
        // together overlap, each on its own AudioSource copy.
        StartCoroutine(CheckAudioEnd(() => { }, kotoba));
    }


    /// <summary>
    /// Plays the tokens in order on a fresh copy of AudioSourceSheep, waiting until each clip stops
    /// before loading the next, then calls callback and destroys the copy. Turning
    /// SheepReadVoiceOnOff off stops it before the next token without cutting the current clip.
    /// </summary>
    IEnumerator CheckAudioEnd(functionType callback, List<string> kotoba)
    {
        var count = 0;
        var source = Instantiate(this.AudioSourceSheep);

        while (true)
        {
            // An empty list, or the end of the list, falls through to the callback.
            if(kotoba.Count <= count)
            {
                break;
            }

            var text = kotoba[count];
            var voice = GetWaveFileNameFromVoice(text);
            if (!GlobalVariables.SheepReadVoiceOnOff)
            {
                break;
            }

            var src = source.GetComponent<AudioSource>();
            // Pitch comes from the tempo setting as 1 + (tempo - 3) × 0.125, so tempo 3 gives 1.0,
            // 5 gives 1.25 and 1 gives 0.75; it is read per token, so a change applies from the
            // next clip.
            src.pitch = (1.0f + ((GlobalVariables.TempoSheepCountRead-3) * 0.125f));
            // The clip name comes from GetWaveFileNameFromVoice, and tokens without a mapping give
            // an empty name.
            src.clip = Resources.Load<AudioClip>(voice);
            src.Play();
            while (true)
            {
                // Polls once per physics step. When Resources.Load finds no clip, the source is
                // not playing, so that token is passed over at the first check.
                if (source.GetComponent<AudioSource>().isPlaying)
                {
                    yield return new WaitForFixedUpdate();
                }
                else
                {
                    count++;
                    break;
                }
            }

        }

        callback();
        // Destroys the instantiated copy, not the prefab.
        Destroy(source);
    }

    /// <summary>
    /// Maps a token to its clip resource name. Tokens not listed, such as "おしまい", give an empty string.
    /// </summary>
    string GetWaveFileNameFromVoice(string text)
    {
        string str = string.Empty;

        // Keys must match the exact token strings that MakeString and its helpers produce; a new
        // token needs a case here and a clip of that name in Resources.
        switch (text)
        {
            case "ひつじが":
                str = "hitsujiga";
                break;
            case "いっ":
                str = "itt";
                break;
            case "いち":
                str = "ichi";
                break;
            case "に":
                str = "ni";
                break;
            case "さん":
                str = "san";
                break;
            case "よん":
                str = "yon";
                break;
            case "ご":
                str = "go";
                break;
            case "ろく":
                str = "roku";
                break;
            case "ろっ":
                str = "rokk";
                break;
            case "なな":
                str = "nana";
                break;
            case "はち":
                str = "hachi";
                break;
            case "はっ":
                str = "hatt";
                break;
            case "きゅう":
                str = "kyuu";
                break;
            case "じゅう":
                str = "jyuu";
                break;
            case "じゅっ":
                str = "jutt";
                break;
            case "ひゃく":
                str = "hyaku";
                break;
            case "びゃく":
                str = "byaku";
                break;
            case "ぴゃく":
                str = "pyaku";
                break;
            case "ひゃっ":
                str = "hyakk";
                break;
            case "びゃっ":
                str = "byakk";
                break;
            case "ぴゃっ":
                str = "pyakk";
                break;
            case "せん":
                str = "sen";
                break;
            case "ぜん":
                str = "zen";
                break;
            case "まん":
                str = "man";
                break;
            case "おく":
                str = "oku";
                break;
            case "ひき":
                str = "hiki";
                break;
            case "ぴき":
                str = "piki";
                break;
            case "びき":
                str = "biki";
                break;
            default:
                str = string.Empty;
                break;
        }

        return str;
    }

    /// <summary>
    /// Debug loop: every 0.01 s it logs the current token list space-separated, then increments
    /// SheepCount and saves it under the PlayerPrefs key SHEEP_COUNT, so running it changes the
    /// stored count.
    /// </summary>
    IEnumerator testMakeString()
    {
        List<string> objList = new List<string>();
        string str = string.Empty;
        while (true)
        {
            objList.Clear();
            objList = MakeString();

            foreach (var temp in objList)
            {
                str += " " + temp;
            }
            Debug.Log(str);
            yield return new WaitForSeconds(0.01f);
            str = string.Empty;
            GlobalVariables.SheepCount++;
            PlayerPrefs.SetInt("SHEEP_COUNT", GlobalVariables.SheepCount);
        }
    }

    /// <summary>
    /// Builds the spoken tokens for SheepCount in Japanese: ひつじが, then digit and unit tokens from
    /// the hundred-million place down, ending with a counter token. A place with nothing below it
    /// ends the list there with the counter, so trailing zero places are not read. Zero yields only
    /// ひつじが, and counts above 999999999 yield only おしまい. Some tokens are empty strings where a
    /// digit 1 or 0 is left unsaid.
    /// </summary>
    List<string> MakeString()
    {
        var count = GlobalVariables.SheepCount;

        var kotobaList = new List<string>();
        if (count > 999999999)
        {
            // The only token when the count has more than nine digits; GetWaveFileNameFromVoice
            // has no case for it, so it maps to no clip name.
            kotobaList.Add("おしまい");
            return kotobaList;
        }

        // Prefix token spoken first for every count up to the cap.
        kotobaList.Add("ひつじが");

        // Hundred-million digit, 0 to 9 given the cap above; e.g. 300000000 gives さん, おく, ひき and
        // returns.
        int temp = count / 100000000;
        if (temp > 0)
        {
            kotobaList.Add(this.Make1to10_NormalDigit_Number(temp));
            kotobaList.Add("おく");
            if (count % 100000000 == 0)
            {
                kotobaList.Add("ひき");
                return kotobaList;
            }
        }

        // From here count is below 100000000. man keeps the whole ten-thousands group (0 to 9999)
        // so that the ten-thousands step knows whether まん must still be said.
        count = count - temp * 100000000;
        int man = count / 10000;
        // The ten-million digit uses the thousands word forms, since it is せん of まん; e.g. 30000000
        // gives さん, ぜん, まん, びき.
        temp = count / 10000000;
        if (temp > 0)
        {
            kotobaList.Add(this.Make1to10_1000_Number(temp));
            kotobaList.Add(this.Make1000_figure(temp));
            if (count % 10000000 == 0)
            {
                kotobaList.Add("まん");
                kotobaList.Add("びき");
                return kotobaList;
            }
        }
        count = count - temp * 10000000;
        // The million digit is read as ひゃく of まん with the hundreds forms; e.g. 6000000 gives ろっ,
        // ぴゃく, まん, びき.
        temp = count / 1000000;
        if (temp > 0)
        {
            kotobaList.Add(this.Make1to10_100_Number(temp));
            kotobaList.Add(this.Make1000000_Figure(temp));
            if (count % 1000000 == 0)
            {
                kotobaList.Add("まん");
                kotobaList.Add("びき");
                return kotobaList;
            }
        }
        count = count - temp * 1000000;
        // The hundred-thousand digit is read as じゅう of まん, and digit 1 gives an empty token, so
        // 100000 gives an empty token, じゅう, まん, びき.
        temp = count / 100000;
        if (temp > 0)
        {
            kotobaList.Add(this.Make1to10_10_Number(temp));
            kotobaList.Add(this.Make100000_Figure(temp));
            if (count % 100000 == 0)
            {
                kotobaList.Add("まん");
                kotobaList.Add("びき");
                return kotobaList;
            }
        }
        count = count - temp * 100000;
        // Ten-thousands place. "まん" is said once here whenever any man place (10^4 to 10^7) is
        // non-zero, after the higher man digits whose own remainder is not zero.
        temp = count / 10000;
        // Make1to10_10000_Number(0) returns an empty token. For example, with 1000001 the million
        // step says ひゃく and continues, and this step has digit 0 but man = 100, so it adds the
        // empty token and まん; the ones step then adds いっ, ぴき.
        if (temp > 0 || man > 0)
        {
            kotobaList.Add(this.Make1to10_10000_Number(temp));
            kotobaList.Add("まん");
            if (count % 10000 == 0)
            {
                kotobaList.Add("びき");
                return kotobaList;
            }
        }


        count = count - temp * 10000;
        // Thousands digit with せん or ぜん; e.g. 8000 gives はっ, せん, びき.
        temp = count / 1000;
        if (temp > 0)
        {
            kotobaList.Add(this.Make1to10_1000_Number(temp));
            kotobaList.Add(this.Make1000_figure(temp));
            if (count % 1000 == 0)
            {
                kotobaList.Add("びき");
                return kotobaList;
            }
        }
        count = count - temp * 1000;
        // AddList100_Figure_and_Hiki adds the hundreds word and, when nothing follows, the
        // counter, then returns true to end the list; e.g. 300 gives さん, びゃっ, ぴき.
        temp = count / 100;
        if (temp > 0)
        {
            kotobaList.Add(this.Make1to10_100_Number(temp));
            var ret = this.AddList100_Figure_and_Hiki(count, kotobaList);
            if (ret) { return kotobaList; }

        }
        count = count - temp * 100;
        // Tens: 20 gives に, じゅっ, ぴき, while 25 gives に, じゅう and then the ones step adds ご, ひき.
        temp = count / 10;
        if (temp > 0)
        {
            kotobaList.Add(this.Make1to10_10_Number(temp));
            var ret = this.AddList10_Figure_and_Hiki(count, kotobaList);
            if (ret) { return kotobaList; }

        }
        count = count - temp * 10;
        // Ones digit plus its counter; digit 0 adds nothing, so e.g. 10 already ended in the tens
        // step.
        temp = count;
        if (temp > 0)
        {
            this.AddList1_Figure_and_Hiki(count, kotobaList);
            return kotobaList;
        }
        // Only count 0 gets here, leaving just ひつじが.
        return kotobaList;
    }

    /// <summary>
    /// Digit word for the hundred-million place: 1 is said (いち), and 0 or any value outside 1 to 9
    /// gives an empty token.
    /// </summary>
    string Make1to10_NormalDigit_Number(int num)
    {
        string str = string.Empty;
        if (num == 1)
        {
            str = "いち";
        }
        else if (num == 2)
        {
            str = "に";
        }
        else if (num == 3)
        {
            str = "さん";
        }
        else if (num == 4)
        {
            str = "よん";
        }
        else if (num == 5)
        {
            str = "ご";
        }
        else if (num == 6)
        {
            str = "ろく";
        }
        else if (num == 7)
        {
            str = "なな";
        }
        else if (num == 8)
        {
            str = "はち";
        }
        else if (num == 9)
        {
            str = "きゅう";
        }
        return str;
    }
    /// <summary>
    /// Digit word before じゅう: 1 is left unsaid as an empty token, so 10 reads じゅう rather than
    /// いちじゅう; 0 also gives an empty token.
    /// </summary>
    string Make1to10_10_Number(int num)
    {
        string str = string.Empty;
        if (num == 1)
        {
            str = string.Empty;
        }
        else if (num == 2)
        {
            str = "に";
        }
        else if (num == 3)
        {
            str = "さん";
        }
        else if (num == 4)
        {
            str = "よん";
        }
        else if (num == 5)
        {
            str = "ご";
        }
        else if (num == 6)
        {
            str = "ろく";
        }
        else if (num == 7)
        {
            str = "なな";
        }
        else if (num == 8)
        {
            str = "はち";
        }
        else if (num == 9)
        {
            str = "きゅう";
        }
        return str;
    }
    /// <summary>
    /// Digit word before せん: 1 is unsaid, and 8 takes the short form はっ, as in はっせん.
    /// </summary>
    string Make1to10_1000_Number(int num)
    {
        string str = string.Empty;
        if (num == 1)
        {
            str = string.Empty;
        }
        else if (num == 2)
        {
            str = "に";
        }
        else if (num == 3)
        {
            str = "さん";
        }
        else if (num == 4)
        {
            str = "よん";
        }
        else if (num == 5)
        {
            str = "ご";
        }
        else if (num == 6)
        {
            str = "ろく";
        }
        else if (num == 7)
        {
            str = "なな";
        }
        else if (num == 8)
        {
            str = "はっ";
        }
        else if (num == 9)
        {
            str = "きゅう";
        }
        return str;
    }
    /// <summary>
    /// Digit word before まん: unlike the other places, 1 is said, giving いちまん.
    /// </summary>
    string Make1to10_10000_Number(int num)
    {
        string str = string.Empty;
        if (num == 1)
        {
            str = "いち";
        }
        else if (num == 2)
        {
            str = "に";
        }
        else if (num == 3)
        {
            str = "さん";
        }
        else if (num == 4)
        {
            str = "よん";
        }
        else if (num == 5)
        {
            str = "ご";
        }
        else if (num == 6)
        {
            str = "ろく";
        }
        else if (num == 7)
        {
            str = "なな";
        }
        else if (num == 8)
        {
            str = "はち";
        }
        else if (num == 9)
        {
            str = "きゅう";
        }
        return str;
    }
    /// <summary>
    /// Thousands word: 3 takes the voiced ぜん (さんぜん), and every other digit takes せん.
    /// </summary>
    string Make1000_figure(int num)
    {
        string str = "せん";
        if (num == 3)
        {
            str = "ぜん";
        }
        return str;
    }
    /// <summary>
    /// Digit word before ひゃく: 1 is unsaid, and 6 and 8 take the short forms ろっ and はっ.
    /// </summary>
    string Make1to10_100_Number(int num)
    {
        string str = string.Empty;
        if (num == 1)
        {
            str = string.Empty;
        }
        else if (num == 2)
        {
            str = "に";
        }
        else if (num == 3)
        {
            str = "さん";
        }
        else if (num == 4)
        {
            str = "よん";
        }
        else if (num == 5)
        {
            str = "ご";
        }
        else if (num == 6)
        {
            str = "ろっ";
        }
        else if (num == 7)
        {
            str = "なな";
        }
        else if (num == 8)
        {
            str = "はっ";
        }
        else if (num == 9)
        {
            str = "きゅう";
        }
        return str;
    }
    /// <summary>
    /// ひゃく for the million place, with the voiced びゃく after 3 and ぴゃく after 6 or 8, the same forms
    /// AddList100_Figure_and_Hiki uses.
    /// </summary>
    string Make1000000_Figure(int num)
    {
        string str = "ひゃく";
        if (num == 3)
        {
            str = "びゃく";
        }
        else if (num == 6)
        {
            str = "ぴゃく";
        }
        else if (num == 8)
        {
            str = "ぴゃく";
        }
        return str;
    }
    /// <summary>
    /// Always じゅう; num is not read.
    /// </summary>
    string Make100000_Figure(int num)
    {
        string str = "じゅう";
        return str;
    }
    /// <summary>
    /// num is the remainder below 1000, so num / 100 is the hundreds digit. With nothing below (num
    /// % 100 == 0) it adds the short form and the counter ぴき and returns true. Otherwise it adds
    /// the full form and returns false so that the tens and ones follow; e.g. 800 gives ぴゃっ, ぴき and
    /// 850 gives ぴゃく.
    /// </summary>
    bool AddList100_Figure_and_Hiki(int num, List<string> kotobaList)
    {
        int temp = num / 100;
        if (temp == 3)
        {
            if (num % 100 == 0)
            {
                kotobaList.Add("びゃっ");
                kotobaList.Add("ぴき");
                return true;
            }
            else
            {
                kotobaList.Add("びゃく");
                return false;
            }
        }
        else if (temp == 6 || temp == 8)
        {
            if (num % 100 == 0)
            {
                kotobaList.Add("ぴゃっ");
                kotobaList.Add("ぴき");
                return true;
            }
            else
            {
                kotobaList.Add("ぴゃく");
                return false;
            }
        }
        else
        {
            if (num % 100 == 0)
            {
                kotobaList.Add("ひゃっ");
                kotobaList.Add("ぴき");
                return true;
            }
            else
            {
                kotobaList.Add("ひゃく");
                return false;
            }
        }
    }
    /// <summary>
    /// num is below 100. When the ones digit is 0, the short じゅっ and ぴき end the list (true);
    /// otherwise it adds じゅう and returns false.
    /// </summary>
    bool AddList10_Figure_and_Hiki(int num, List<string> kotobaList)
    {
        if (num % 10 == 0)
        {
            kotobaList.Add("じゅっ");
            kotobaList.Add("ぴき");
            return true;
        }
        else
        {
            kotobaList.Add("じゅう");
            return false;
        }

    }
    /// <summary>
    /// Ones digit word plus the counter form that follows it: ぴき after 1, 6 and 8 (with the short
    /// いっ, ろっ, はっ), びき after 3, and ひき otherwise. It returns true even for 0, which adds nothing.
    /// </summary>
    bool AddList1_Figure_and_Hiki(int num, List<string> kotobaList)
    {
        if (num == 1)
        {
            kotobaList.Add("いっ");
            kotobaList.Add("ぴき");
        }
        else if (num == 2)
        {
            kotobaList.Add("に");
            kotobaList.Add("ひき");
        }
        else if (num == 3)
        {
            kotobaList.Add("さん");
            kotobaList.Add("びき");
        }
        else if (num == 4)
        {
            kotobaList.Add("よん");
            kotobaList.Add("ひき");
        }
        else if (num == 5)
        {
            kotobaList.Add("ご");
            kotobaList.Add("ひき");
        }
        else if (num == 6)
        {
            kotobaList.Add("ろっ");
            kotobaList.Add("ぴき");
        }
        else if (num == 7)
        {
            kotobaList.Add("なな");
            kotobaList.Add("ひき");
        }
        else if (num == 8)
        {
            kotobaList.Add("はっ");
            kotobaList.Add("ぴき");
        }
        else if (num == 9)
        {
            kotobaList.Add("きゅう");
            kotobaList.Add("ひき");
        }
        return true;
    }

}
