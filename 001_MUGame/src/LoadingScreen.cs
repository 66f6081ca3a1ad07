/*
 * Drives a singleton loading panel that shows load progress, tip text, an alert box with one OK
 * button, and background images that cross-fade at random intervals. Create must run before any
 * static member, since all of them act on the shared Inst. The resource manager reports progress
 * through progressHandler and assetHandler once InitProgress registers them. OnTimerUpdate counts
 * down interval and calls SwitchImage when it expires. HideLoading and HideLoadContent unload the
 * textures and clear inited so InitImage can run again; HideLoadContent also sets rebindCtrl so
 * that reinit rebuilds the panel from its prefab.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using GOGUI;
using MUEngine;
using MUGame;
using CFG;

public class LoadingScreen
    : GamePanel
{
    private GameLabel loadLabel;
    private GameLabel tipsLabel;
    private List<string> loadingStr = new List<string>();
    private GameLabel loadingLabel;
    private GameUIEffect flowerEffect;
    private GameUIComponent alertPanel;
    private GameLabel alertDescLabel;
    private GameButton alertOkButton;
    private Action alertCallback;

    /// <summary>
    /// imgCtrlIndex indexes imagesInfoList (the image controls), while imgIndex indexes
    /// setting.ImagesPath (the texture paths); the two advance separately.
    /// </summary>
    private int imgCtrlIndex = -1;
    private int imgIndex = -1;

    private LoadingImages setting;
    private List<BackImageInfo> imagesInfoList = new List<BackImageInfo>();
    private bool inited = false;

    /// <summary>
    /// Seconds left before the next image switch; OnTimerUpdate only counts while it is positive,
    /// so -1 stops switching.
    /// </summary>
    private float interval = -1;

    /// <summary>
    /// Set by HideLoadContent; reinit rebuilds the panel only when this is true and InitImage has
    /// not yet run.
    /// </summary>
    private bool rebindCtrl = false;

    //hotfix 2.3.1
    private int loadType;
    /// <summary>
    /// needLoadSize is the byte size of the current stage, loadedSize the bytes of stages already
    /// finished, totalSize the whole download, and loadPercent the current stage's fraction from 0
    /// to 1.
    /// </summary>
    private int needLoadSize;
    private int loadedSize;
    private int totalSize;
    private float loadPercent;
    /// <summary>
    /// Becomes true once SetLoadType receives a Patch type, and nothing here resets it, which
    /// switches the DoPatch text to its "(2/2)" form.
    /// </summary>
    private bool hasPatch = false;

    protected override void OnInit()
    {
        base.OnInit();
        loadLabel = Make<GameLabel>("Image-JinduBack:Text-Loading");
        tipsLabel = Make<GameLabel>("Text-Tips1");
        flowerEffect = Make<GameUIEffect>("UIEffectHua");

        // 警告面板
        alertPanel = Make<GameUIComponent>("Image-TiShi");
        alertDescLabel = Make<GameLabel>("Image-TiShi/Text-MS");
        alertOkButton = Make<GameButton>("Image-TiShi/Button-Que");
        alertOkButton.AddClickCallBack(AlertOKHandler);

        AddLoadingStr();
        loadingLabel = Make<GameLabel>("Text-Tips2");
        if (loadingLabel != null)
        {
            loadingLabel.X = 0;
            loadingLabel.Y = 100;
        }

        imagesInfoList.Clear();
        GameImage backImage = Make<GameImage>("Image-Backimage");
        backImage.Visible = false;
        var count = 0;
        // The hidden Image-Backimage only carries the LoadingImages settings: texture paths, the
        // show intervals and the fade time.
        setting = backImage.GetComponent<LoadingImages>();
        // Controls are found as Image-Back1, Image-Back2 and so on, and the search stops at the
        // first missing number, so a gap ends the list.
        while (true)
        {
            GameImage image = Make<GameImage>("Image-Back" + (++count));
            if (image == null)
            {
                break;
            }
            image.Visible = true;
            // record each image info
            BackImageInfo imageInfo = new BackImageInfo();
            imageInfo.img = image.gameObject.GetComponent<UnityEngine.UI.Image>();
            imageInfo.ta = image.gameObject.GetComponent<TweenAlpha>();
            imageInfo.ta.value = 0;
            // Each control starts fully transparent, tweened to alpha 0 over 0 seconds.
            TweenAlpha.Begin(imageInfo.ta.gameObject, 0, 0);
            imagesInfoList.Add(imageInfo);
        }
        rebindCtrl = false;
    }

    /// <summary>
    /// Each template takes four slots, filled by the handlers below with amount, separator, total
    /// and unit.
    /// </summary>
    static string descStr2 = "正在更新資源(1/2)：{0}{1}{2}{3}";
    static string descStr3 = "正在讀取{0}{1}{2}{3}";

    void AddLoadingStr()
    {
        loadingStr.Clear();
        loadingStr.Add("歡迎來到《烈火如歌》，體驗最美的武俠江湖");
        loadingStr.Add("裝備更換可以完美繼承裝備上的強化與寶石");
        loadingStr.Add("處於任務分頁狀態下，再次點擊任務按鈕打開任務介面");
        loadingStr.Add("裝備品質順序為，藍<紫<橙<紅");
        loadingStr.Add("透過緣份可以認識更多朋友");
        loadingStr.Add("最多可以設置四隻寵物參戰，寵物死亡後一定時間自動復活");
        loadingStr.Add("緣份可上傳手機相片、影片、個人錄音！");
        loadingStr.Add("拍攝遊戲內的美麗景點，把你的相冊填滿，解鎖成就");
        loadingStr.Add("時裝部位分為，頭部、衣服、武器和背飾");
        loadingStr.Add("通過學習不同的天賦，相同職業可以有不同的發展方向");
        loadingStr.Add("遊戲視角可在設置介面中調節");
        loadingStr.Add("60級可領取紅色戒指，戰力直升6600+");
        loadingStr.Add("次日登入可領取特效神兵！");
        loadingStr.Add("想要更加強力的翅膀嗎? 3對3競技可千萬不要錯過");
        loadingStr.Add("神兵升級材料會在伏魔戰場中掉落");
        loadingStr.Add("坐騎升級材料可以通過擊敗世界首領獲得");
        loadingStr.Add("想獲得頂級裝備嗎？神兵秘境、野外首領和首領之家千萬不要錯過");
    }

    public void SetStartState()
    {
        tipsLabel.Text = "正在檢查版本更新";
        loadLabel.Text = "0%";
    }

    private void AlertOKHandler(GameObject go)
    {
        alertPanel.Visible = false;
        if (alertCallback != null)
        {
            // Cleared before the call, so a new alert that the callback shows keeps its own.
            Action callback = alertCallback;
            alertCallback = null;
            callback();
        }
    }

    //hotfix2.3.1 静态方法，供外界调用
    static LoadingScreen Inst;
    /// <summary>
    /// Repeated calls keep the same instance and rebind it to the given object through Init.
    /// </summary>
    public static void Create(GameObject obj)
    {
        if (Inst == null) Inst = new LoadingScreen();
        Inst.Init(obj);
    }

    //加载资源进度回调
    static Action<int, float> fj;
    public static void InitProgress()
    {
        // Registers both handlers with the resource manager; progressHandler removes them at the
        // end of each stage, so later stages need another call.
        MURoot.ResMgr.InitProgress(progressHandler, assetHandler, null);
    }

    //资源加载进度
    static Action<string, float> fk;

    /// <summary>
    /// value is the current stage's fraction. Example: needLoadSize 10485760, value 0.5, loadedSize
    /// 0 and totalSize 20971520 give 5.00 loaded of 20.00 in the text.
    /// </summary>
    public static void progressHandler(int type, float value)
    {
        Inst.loadPercent = value;
        int loadValue = (int)(value * 100);
        Inst.loadLabel.Text = loadValue + "%";
        float loadedMB = ((float)Inst.needLoadSize * value / 1024f / 1024f) + (Inst.loadedSize / 1024 / 1024);
        switch ((EProgressType)type)
        {
            case EProgressType.DoPatch:
                var statusText = Inst.hasPatch ? "正在更新資源(2/2)：{0}{1}{2}{3}" : "正在更新資源：{0}{1}{2}{3}";
                Inst.tipsLabel.Text = string.Format(statusText, loadedMB.ToString("#0.00"), "M/", (Inst.totalSize / 1024f / 1024f).ToString("#0.00"), "M");
                break;
            case EProgressType.Download0:
                Inst.tipsLabel.Text = string.Format(descStr2, loadedMB.ToString("#0.00"), "M/", (Inst.totalSize / 1024f / 1024f).ToString("#0.00"), "M");
                break;
            case EProgressType.Download:
            case EProgressType.Download1:
            default:
                // For the other types, the text depends only on the percent: up to 50, up to 90,
                // then above 90.
                if (loadValue <= 50)
                    Inst.tipsLabel.Text = "正在進行遊戲初始化（不消耗流量）";
                else if (loadValue <= 90)
                    Inst.tipsLabel.Text = "正在整理遊戲資源（不消耗流量）";
                else
                    Inst.tipsLabel.Text = "正在連入烈火如歌";
                break;
        }
        // Past 99% the stage's bytes are added to loadedSize and the callbacks are removed, so
        // later progress counts from the new base.
        if (Inst.loadPercent > 0.99f)
        {
            Inst.loadedSize += Inst.needLoadSize;
            MURoot.ResMgr.RemoveProgress();
        }
    }

    public static void SetLoadType(int type, int size = 0, int totalSize = 0)
    {
        Inst.loadType = type;
        Inst.needLoadSize = size;
        Inst.totalSize = totalSize;
        if (type == (int)EDownLoadType.Patch)
        {
            Inst.hasPatch = true;
        }
    }

    /// <summary>
    /// If any step throws, for example before Create has run, the callback runs at once so the
    /// caller does not wait for a click that cannot come.
    /// </summary>
    public static void ShowAlertPanel(string desc, string okBtnDesc, Action callback)
    {
        try
        {
            Inst.alertDescLabel.Text = desc;
            Inst.alertPanel.Visible = true;
            // Stored until the OK click; AlertOKHandler clears it and runs it once.
            Inst.alertCallback = callback;
            Inst.alertOkButton.Text = okBtnDesc;
        }
        catch
        {
            if (callback != null)
                callback();
        }
    }

    /// <summary>
    /// Shows the asset name, a space, then the whole percent; 0.42 becomes 42.
    /// </summary>
    public static void assetHandler(string name, float value)
    {
        int percent = (int)(value * 100);
        Inst.tipsLabel.Text = string.Format(descStr3, name, " ", percent, "%");
    }

    /// <summary>
    /// Runs once until a hide call clears inited, and does nothing when no image controls exist.
    /// </summary>
    public void InitImage()
    {
        if (inited) return;
        if (imagesInfoList.Count <= 0)
            return;
        // Random pick plus one, wrapping to 0: with 3 controls a roll of 2 becomes 3, then wraps
        // to 0.
        imgCtrlIndex = UnityEngine.Random.Range(0, imagesInfoList.Count);
        imgCtrlIndex += 1;
        if (imgCtrlIndex < 0 || imgCtrlIndex >= imagesInfoList.Count)
            imgCtrlIndex = 0;
        // The path index is chosen the same way, and SwitchImage then steps through the paths in
        // order from here.
        imgIndex = UnityEngine.Random.Range(0, setting.ImagesPath.Count);
        imgIndex += 1;
        if (imgIndex < 0 || imgIndex >= setting.ImagesPath.Count)
            imgIndex = 0;

        if (loadingStr.Count > 0 && loadingLabel != null)
        {
            int i = UnityEngine.Random.Range(0, loadingStr.Count);
            loadingLabel.Text = loadingStr[i];
        }

        // init state
        // background image
        BackImageInfo imageInfo = imagesInfoList[imgCtrlIndex];
        if (imageInfo.tex != null)
        {
            // The previous texture is unloaded before its replacement is loaded.
            Resources.UnloadAsset(imageInfo.tex);
        }
        imageInfo.tex = Resources.Load(setting.ImagesPath[imgIndex]) as Texture2D;
        // The sprite covers the whole texture, with its pivot at the lower-left corner.
        imageInfo.img.sprite = Sprite.Create(imageInfo.tex, new Rect(0, 0, imageInfo.tex.width, imageInfo.tex.height), Vector2.zero);
        imageInfo.ta.value = 1;
        // Unlike SwitchImage, the first image appears fully opaque at once, with no fade.
        TweenAlpha.Begin(imageInfo.ta.gameObject, 0, 1);
        interval = UnityEngine.Random.Range(setting.showMinInterval, setting.showMaxInterval);

        // Stepped back so SwitchImage's first +1 lands on the shown control again: shown 0 becomes
        // -1, then 0 is current and 1 is next.
        imgCtrlIndex -= 1;
        inited = true;
    }

    public void SwitchImage()
    {
        // switch images need to be treated carefully
        // hide current image
        // show another image
        // change this image, texture
        // show next image
        // 通过切换控制 图片前后 上面的α为1 下面的α为0
        if (imagesInfoList.Count <= 0)
            return;
        imgCtrlIndex += 1;
        if (imgCtrlIndex < 0 || imgCtrlIndex >= imagesInfoList.Count)
            imgCtrlIndex = 0;
        // The next control is the following one, wrapping to 0 after the last.
        int nextCtrlIndex = imgCtrlIndex + 1;
        if (nextCtrlIndex < 0 || nextCtrlIndex >= imagesInfoList.Count)
            nextCtrlIndex = 0;

        if (loadingStr.Count > 0 && loadingLabel != null)
        {
            int i = UnityEngine.Random.Range(0, loadingStr.Count);
            loadingLabel.Text = loadingStr[i];
        }
        // switch images
        BackImageInfo currentInfo = imagesInfoList[imgCtrlIndex];
        BackImageInfo nextInfo = imagesInfoList[nextCtrlIndex];
        imgIndex++;
        if (imgIndex < 0 || imgIndex >= setting.ImagesPath.Count)
            imgIndex = 0;
        if (nextInfo.tex != null)
        {
            Resources.UnloadAsset(nextInfo.tex);
        }
        // The hidden next control gets the next path in order, so the textures cycle through
        // setting.ImagesPath.
        nextInfo.tex = Resources.Load(setting.ImagesPath[imgIndex]) as Texture2D;
        nextInfo.img.sprite = Sprite.Create(nextInfo.tex, new Rect(0, 0, nextInfo.tex.width, nextInfo.tex.height), Vector2.zero);

        currentInfo.ta.value = 1;
        // The current image fades out while the next fades in, both over setting.alphaInterval.
        TweenAlpha.Begin(currentInfo.ta.gameObject, setting.alphaInterval, 0);
        nextInfo.ta.value = 0;
        TweenAlpha.Begin(nextInfo.ta.gameObject, setting.alphaInterval, 1);
        // A new random interval restarts the countdown in OnTimerUpdate.
        interval = UnityEngine.Random.Range(setting.showMinInterval, setting.showMaxInterval);
    }

    public static void ShowLoading(string title = "")
    {
        Inst.SetStartState();

        Inst.SetVisible(true);
        Inst.OnShow(null);
        if (Inst.imagesInfoList.Count > 0)
        {
            // The flower effect is hidden only when background images exist to show instead.
            Inst.flowerEffect.Visible = false;
            Inst.InitImage();
        }
    }

    public void reinit()
    {
        if (inited)
            return;
        if (!rebindCtrl)
            return;
        // Rebinds to the prefab instance found by its instantiated name, going through Create.
        var prefab = GameObject.Find("UI-Loading(Clone)").gameObject;
        Create(prefab);
    }

    public static void ShowLoadingInit()
    {
        Inst.reinit();
        Inst.InitImage();
    }

    public static void HideLoadContent()
    {
        // Unlike HideLoading, returns quietly with no instance, keeps the progress callbacks
        // registered and sets rebindCtrl for reinit.
        if (Inst == null) return;
        Inst.flowerEffect.Visible = false;
        Inst.interval = -1;
        for (int i = 0; i < Inst.imagesInfoList.Count; i++)
        {
            if (Inst.imagesInfoList[i].tex != null)
            {
                Resources.UnloadAsset(Inst.imagesInfoList[i].tex);
            }
            // Sprites are cleared along with the textures, so InitImage must build new ones.
            Inst.imagesInfoList[i].img.sprite = null;
        }
        Inst.inited = false;
        Inst.rebindCtrl = true;
    }

    public static void HideLoading()
    {
        Inst.flowerEffect.Visible = false;
        MURoot.ResMgr.RemoveProgress();
        Inst.interval = -1;

        for (int i = 0; i < Inst.imagesInfoList.Count; i++)
        {
            if (Inst.imagesInfoList[i].tex != null)
            {
                Resources.UnloadAsset(Inst.imagesInfoList[i].tex);
            }
            Inst.imagesInfoList[i].img.sprite = null;
        }
        Inst.inited = false;
    }

    public static int GetProgressValue()
    {
        // Reports 0 while the panel is hidden, otherwise the current stage percent.
        if (Inst.Visible)
            return (int)(Inst.loadPercent * 100);
        else
            return 0;
    }

    public static void OnTimerUpdate()
    {
        // Subtracts the frame time on each call and switches when the countdown crosses zero;
        // SwitchImage then sets a new interval.
        if (Inst.interval > 0)
        {
            Inst.interval -= Time.deltaTime;
            if (Inst.interval <= 0)
                Inst.SwitchImage();
        }
    }
}
