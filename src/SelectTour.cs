/*
 * Drives a row of five tournament cards, indexed 0 to 4 in the same order as the shared moneytour,
 * jeweltour and moneyresultchungkettour arrays and the tourId given to the player. Start fills
 * each card's labels once from the language table and those arrays. OnEnable refreshes the player
 * header and resets shared match state each time the screen is shown. Buttons slide a camera
 * between cards, flip a card between its front and its rules side through chained iTween rotations
 * tracked by per-card flags, or try to enter a tournament. Entry first runs doWWW while baotri is
 * non-zero, then checkmoney, then loads the Tournament scene.
 */
using System.Collections;

public class SelectTour : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Card for tournament index 0; its labels carry the vietnam suffix. The five card objects are
    /// rotated whole by the flip methods and their x positions are what initcurrentView measures
    /// against the camera.
    /// </summary>
    public UnityEngine.GameObject sWorld;

    public UnityEngine.GameObject sChina;

    public UnityEngine.GameObject sIndia;

    public UnityEngine.GameObject sGerMan;

    public UnityEngine.GameObject sAmerica;

    /// <summary>
    /// Front face of card 0 (fee, prize, players online). It is hidden halfway through the flip to
    /// the rules side and shown again by completeWorld0.
    /// </summary>
    public UnityEngine.GameObject sWorldContent;

    /// <summary>
    /// Rules face of card 0. It is shown 0.4 s into the second half of the flip and hidden as soon
    /// as the card starts flipping back.
    /// </summary>
    public UnityEngine.GameObject sWorldInfo;

    /// <summary>
    /// Hidden together with TopLogo just before the Tournament scene is loaded.
    /// </summary>
    public UnityEngine.GameObject BottomPublic;

    public UnityEngine.GameObject TopLogo;

    /// <summary>
    /// Receives the entry fee of the tournament that checkmoney refused.
    /// </summary>
    public UnityEngine.GameObject tvReqMoney;

    /// <summary>
    /// ScrollTour and sFrofile are hidden while the not-enough-money frame sFrameReq is up; CallNo
    /// and OnDisable restore all three.
    /// </summary>
    public UnityEngine.GameObject ScrollTour;

    public UnityEngine.GameObject sFrofile;

    public UnityEngine.GameObject sFrameReq;

    /// <summary>
    /// Camera that CallNext and CallPrev tween onto a card's position; its x decides which card
    /// counts as current.
    /// </summary>
    public UnityEngine.GameObject ViewCamera;

    public UnityEngine.GameObject tvMoney;

    public UnityEngine.GameObject tvJewel;

    public UnityEngine.GameObject tvName;

    public UnityEngine.GameObject tvLevel;

    /// <summary>
    /// Experience bar; only its x scale is changed, set to the fraction of the current level
    /// already earned.
    /// </summary>
    public UnityEngine.GameObject sBlue;

    public UnityEngine.GameObject sAvatar;

    /// <summary>
    /// These four objects are swapped by CallBack to return from the tournament view to the menu
    /// view.
    /// </summary>
    public UnityEngine.GameObject ScrollTourView;

    public UnityEngine.GameObject ScrollMenuView;

    public UnityEngine.GameObject PanelMenu;

    public UnityEngine.GameObject PanelTour;

    /// <summary>
    /// One label per tournament showing players online, filled from player._tournumberplayer by
    /// index, so it needs at least as many entries as that array.
    /// </summary>
    public UnityEngine.GameObject[] NumPlayer;

    /// <summary>
    /// Six labels per card follow: captions for prize, players online, entry fee, game type, a
    /// short rules line and a long rules text. All are set once in Start.
    /// </summary>
    public UILabel prizevietnam;

    public UILabel playeronlinevietnam;

    public UILabel entryfeevietnam;

    public UILabel tylegamevietnam;

    public UILabel luatchoitomtatvietnam;

    public UILabel luatchoilongvietnam;

    public UILabel prizechina;

    public UILabel playeronlinechina;

    public UILabel entryfeechina;

    public UILabel tylegamechina;

    public UILabel luatchoitomtatchina;

    public UILabel luatchoilongchina;

    public UILabel prizeindia;

    public UILabel playeronlineindia;

    public UILabel entryfeeindia;

    public UILabel tylegameindia;

    public UILabel luatchoitomtatindia;

    public UILabel luatchoilongindia;

    public UILabel prizegerman;

    public UILabel playeronlinegerman;

    public UILabel entryfeegerman;

    public UILabel tylegamegerman;

    public UILabel luatchoitomtatgerman;

    public UILabel luatchoilonggerman;

    public UILabel prizeamerica;

    public UILabel playeronlineamerica;

    public UILabel entryfeeamerica;

    public UILabel tylegameamerica;

    public UILabel luatchoitomtatamerica;

    public UILabel luatchoilongamerica;

    /// <summary>
    /// Entry fee shown on each card, taken from moneytour by index.
    /// </summary>
    public UILabel lbmoneyvietnam;

    public UILabel lbmoneychina;

    public UILabel lbmoneyindia;

    public UILabel lbmoneygerman;

    public UILabel lbmoneyamerica;

    /// <summary>
    /// Prize total shown on each card, taken from moneyresultchungkettour by index.
    /// </summary>
    public UILabel lbtotalmoneyvietnam;

    public UILabel lbtotalmoneychina;

    public UILabel lbtotalmoneyindia;

    public UILabel lbtotalmoneygerman;

    public UILabel lbtotalmoneyamerica;

    /// <summary>
    /// True while a card shows its front face. It is set false when a flip to the rules side starts
    /// and true only once the flip back has finished, so a tap on the card in between asks for
    /// another flip back instead of entering.
    /// </summary>
    private bool isworld;

    private bool ischina;

    private bool isindia;

    private bool isgerman;

    private bool isamerican;

    /// <summary>
    /// True while the not-enough-money frame is shown, so OnDisable knows to close it and restore
    /// the list and profile.
    /// </summary>
    private bool isshowdialog;

    /// <summary>
    /// Index 0 to 4 of the card the camera is on. initcurrentView recomputes it from positions
    /// before every move, so its stored value is only a starting point.
    /// </summary>
    private int currView;

    public GoogleAnalyticsV3 sgoogleanalytics;

    /// <summary>
    /// Front and rules faces of cards 1 to 4, handled the same way as sWorldContent and sWorldInfo.
    /// </summary>
    public UnityEngine.GameObject schinacontent;

    public UnityEngine.GameObject schinainfo;

    public UnityEngine.GameObject sindiacontent;

    public UnityEngine.GameObject sindiainfo;

    public UnityEngine.GameObject sgermancontent;

    public UnityEngine.GameObject sgermaninfo;

    public UnityEngine.GameObject samericalcontent;

    public UnityEngine.GameObject samericalinfo;

    /// <summary>
    /// Runs once, after the first OnEnable. The fee and prize labels set here are set again by
    /// doWWW after it changes the fee arrays while this screen stays loaded.
    /// </summary>
    private void Start() {
        isworld = true;
        ischina = true;
        isindia = true;
        // All cards start on their front face.
        isgerman = isamerican = true;
        prizevietnam.text = UnityPluginForWindowsPhone.LanguageScene.prize;
        playeronlinevietnam.text = UnityPluginForWindowsPhone.LanguageScene.playersonline;
        entryfeevietnam.text = UnityPluginForWindowsPhone.LanguageScene.entryfee;
        tylegamevietnam.text = UnityPluginForWindowsPhone.LanguageScene.typegame8ball;
        luatchoitomtatvietnam.text = UnityPluginForWindowsPhone.LanguageScene.standard;
        luatchoilongvietnam.text = UnityPluginForWindowsPhone.LanguageScene.vietnamtour;
        // Cards 1 and 2 share the same rule captions and long text; cards 3 and 4 differ only in
        // their short rules line and long text.
        prizechina.text = UnityPluginForWindowsPhone.LanguageScene.prize;
        playeronlinechina.text = UnityPluginForWindowsPhone.LanguageScene.playersonline;
        entryfeechina.text = UnityPluginForWindowsPhone.LanguageScene.entryfee;
        tylegamechina.text = UnityPluginForWindowsPhone.LanguageScene.typegame8ball;
        luatchoitomtatchina.text = UnityPluginForWindowsPhone.LanguageScene.callpocketon8ball;
        luatchoilongchina.text = UnityPluginForWindowsPhone.LanguageScene.chinatour;
        prizeindia.text = UnityPluginForWindowsPhone.LanguageScene.prize;
        playeronlineindia.text = UnityPluginForWindowsPhone.LanguageScene.playersonline;
        entryfeeindia.text = UnityPluginForWindowsPhone.LanguageScene.entryfee;
        tylegameindia.text = UnityPluginForWindowsPhone.LanguageScene.typegame8ball;
        luatchoitomtatindia.text = UnityPluginForWindowsPhone.LanguageScene.callpocketon8ball;
        luatchoilongindia.text = UnityPluginForWindowsPhone.LanguageScene.chinatour;
        prizegerman.text = UnityPluginForWindowsPhone.LanguageScene.prize;
        playeronlinegerman.text = UnityPluginForWindowsPhone.LanguageScene.playersonline;
        entryfeegerman.text = UnityPluginForWindowsPhone.LanguageScene.entryfee;
        tylegamegerman.text = UnityPluginForWindowsPhone.LanguageScene.typegame8ball;
        luatchoitomtatgerman.text = UnityPluginForWindowsPhone.LanguageScene.callpocketon8ballnoguiline;
        luatchoilonggerman.text = UnityPluginForWindowsPhone.LanguageScene.germantour;
        prizeamerica.text = UnityPluginForWindowsPhone.LanguageScene.prize;
        playeronlineamerica.text = UnityPluginForWindowsPhone.LanguageScene.playersonline;
        entryfeeamerica.text = UnityPluginForWindowsPhone.LanguageScene.entryfee;
        tylegameamerica.text = UnityPluginForWindowsPhone.LanguageScene.typegame8ball;
        luatchoitomtatamerica.text = UnityPluginForWindowsPhone.LanguageScene.callpocketnoguideline;
        luatchoilongamerica.text = UnityPluginForWindowsPhone.LanguageScene.americatour;
        refreshTourMoney();
        currView = 0;
    }

    private void refreshTourMoney() {
        // Concatenating with string.Empty turns the integer amount into its plain decimal text,
        // without grouping separators.
        lbmoneyvietnam.text = string.Empty + UnityPluginForWindowsPhone.ShareNetWork.moneytour[0];
        lbmoneychina.text = string.Empty + UnityPluginForWindowsPhone.ShareNetWork.moneytour[1];
        lbmoneyindia.text = string.Empty + UnityPluginForWindowsPhone.ShareNetWork.moneytour[2];
        lbmoneygerman.text = string.Empty + UnityPluginForWindowsPhone.ShareNetWork.moneytour[3];
        lbmoneyamerica.text = string.Empty + UnityPluginForWindowsPhone.ShareNetWork.moneytour[4];
        // Card 0 shows the final prize alone, while cards 1 to 4 show prize plus entry fee. For
        // example, a final prize of 50000 and a fee of 10000 show 60000 on card 1 but would show
        // 50000 on card 0.
        lbtotalmoneyvietnam.text = string.Empty + UnityPluginForWindowsPhone.ShareNetWork.moneyresultchungkettour[0];
        lbtotalmoneychina.text = string.Empty + (UnityPluginForWindowsPhone.ShareNetWork.moneyresultchungkettour[1] + UnityPluginForWindowsPhone.ShareNetWork.moneytour[1]);
        lbtotalmoneyindia.text = string.Empty + (UnityPluginForWindowsPhone.ShareNetWork.moneyresultchungkettour[2] + UnityPluginForWindowsPhone.ShareNetWork.moneytour[2]);
        lbtotalmoneygerman.text = string.Empty + (UnityPluginForWindowsPhone.ShareNetWork.moneyresultchungkettour[3] + UnityPluginForWindowsPhone.ShareNetWork.moneytour[3]);
        lbtotalmoneyamerica.text = string.Empty + (UnityPluginForWindowsPhone.ShareNetWork.moneyresultchungkettour[4] + UnityPluginForWindowsPhone.ShareNetWork.moneytour[4]);
    }

    /// <summary>
    /// Runs every time the screen becomes active. It clears the shared tournament and match flags
    /// in ShareNetWork and redraws the player header, the experience bar, the avatar and the
    /// players-online counts.
    /// </summary>
    private void OnEnable() {
        ListAudio.numsound.Add("0");
        UnityPluginForWindowsPhone.ShareNetWork.clickxinchoivodichgiaidau = 0;
        UnityPluginForWindowsPhone.ShareNetWork.sizewaittour = 0;
        UnityPluginForWindowsPhone.ShareNetWork.sizeplayerwait = 0;
        UnityPluginForWindowsPhone.ShareNetWork.isdonefind = false;
        UnityPluginForWindowsPhone.ShareNetWork.isdonefindplayer = false;
        UnityPluginForWindowsPhone.ShareNetWork.iscothemoidau = true;
        UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic = false;
        UnityPluginForWindowsPhone.ShareNetWork.stagetournament = 0;
        UnityPluginForWindowsPhone.ShareNetWork.steptournament = 0;
        UnityPluginForWindowsPhone.ShareNetWork.dangdautranfinaltour = false;
        UnityPluginForWindowsPhone.ShareNetWork.gameovertour = false;
        UnityPluginForWindowsPhone.ShareNetWork.matchinvite = false;
        UnityPluginForWindowsPhone.ShareNetWork.isdangogameovertattay = false;
        UnityPluginForWindowsPhone.ShareNetWork.isplaywithvirtual = false;
        UnityPluginForWindowsPhone.ShareNetWork.guigoitin5roi = false;
        UnityPluginForWindowsPhone.ShareNetWork.startgamenum = -1;
        UnityPluginForWindowsPhone.ShareNetWork.islencaproikia = false;
        UnityPluginForWindowsPhone.ShareNetWork.iskhonglencapdau = false;
        UnityPluginForWindowsPhone.ShareNetWork.ischoilairoi = false;
        UnityPluginForWindowsPhone.ShareNetWork.isstartgame = false;
        UnityPluginForWindowsPhone.ShareNetWork.iscalldrawiconpublicinvite = true;
        UnityPluginForWindowsPhone.ShareNetWork.iskhongdongbomoichoibanbenua = true;
        UnityPluginForWindowsPhone.ShareNetWork.iApps = 3;
        // steptournament is assigned 0 a second time here, the same value as a few lines above.
        UnityPluginForWindowsPhone.ShareNetWork.steptournament = 0;
        tvMoney.GetComponent<UILabel>().text = string.Empty + UnityPluginForWindowsPhone.ShareNetWork.player.moneys;
        tvJewel.GetComponent<UILabel>().text = string.Empty + UnityPluginForWindowsPhone.ShareNetWork.player.jewel;
        // Names of 13 characters or fewer are shown whole. Longer names show only their first
        // space-separated word, cut to its first 12 characters if that word is itself over 13. For
        // example, "Abcdefghij Klmnop" (17 characters) shows "Abcdefghij".
        tvName.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.ShareNetWork.player.name.Length <= 13 ? UnityPluginForWindowsPhone.ShareNetWork.player.name : UnityPluginForWindowsPhone.ShareNetWork.player.name.Split(new char[]{' '})[0].Length <= 13 ? UnityPluginForWindowsPhone.ShareNetWork.player.name.Split(new char[]{' '})[0] : UnityPluginForWindowsPhone.ShareNetWork.player.name.Split(new char[]{' '})[0].Substring(0, 12);
        tvLevel.GetComponent<UILabel>().text = string.Empty + UnityPluginForWindowsPhone.ShareNetWork.player.getLevel();
        // Share of the current level already earned: xp above the previous threshold over the
        // width of the level. For example, xp 1500 with MaxOldXp 1000 and MaxXp 2000 gives 0.5, so
        // the bar is drawn half wide.
        float xpRatio = (float)(UnityPluginForWindowsPhone.ShareNetWork.player.@record.getXp() - UnityPluginForWindowsPhone.ShareNetWork.player.MaxOldXp) / (float)(UnityPluginForWindowsPhone.ShareNetWork.player.MaxXp - UnityPluginForWindowsPhone.ShareNetWork.player.MaxOldXp);
        sBlue.transform.localScale = new UnityEngine.Vector3(xpRatio, sBlue.transform.localScale.y, sBlue.transform.localScale.z);
        // The avatar texture is only swapped in once textFb2 has been loaded; otherwise the sprite
        // from the scene stays.
        if (UnityPluginForWindowsPhone.ShareNative.textFb2 != null) {
            GetTexture();
        }
        for (int i = 0; i < UnityPluginForWindowsPhone.ShareNetWork.player._tournumberplayer.Length; i++) {
            NumPlayer[i].GetComponent<UILabel>().text = string.Empty + UnityPluginForWindowsPhone.ShareNetWork.player._tournumberplayer[i];
        }
    }

    /// <summary>
    /// Escape, which Unity also raises for the Android back button, leaves the tournament view the
    /// same way as the back button.
    /// </summary>
    private void Update() {
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape)) {
            CallBack();
            return;
        }
    }

    /// <summary>
    /// Builds a new sprite from textFb2 with the old sprite's rect and a centred pivot. Any
    /// exception, such as a missing component, is caught and ignored, so the previous avatar stays
    /// on screen.
    /// </summary>
    private void GetTexture() {
        try {
            UI2DSprite avatarSprite = sAvatar.GetComponent<UI2DSprite>();
            avatarSprite.sprite2D = UnityEngine.Sprite.Create(UnityPluginForWindowsPhone.ShareNative.textFb2, avatarSprite.sprite2D.rect, new UnityEngine.Vector2(0.5f, 0.5f));
        } catch (System.Exception) {
        }
    }

    /// <summary>
    /// Closes the money dialog and flips every card back to its front face so the screen reopens in
    /// its default state. icurrscene is set to 16 for code outside this class.
    /// </summary>
    private void OnDisable() {
        UnityPluginForWindowsPhone.ShareNetWork.icurrscene = 16;
        if (isshowdialog) {
            isshowdialog = false;
            sFrameReq.SetActive(false);
            ScrollTour.SetActive(true);
            sFrofile.SetActive(true);
        }
        xulydongcuainfotour();
    }

    /// <summary>
    /// For every card whose flag is false, hides the rules face at once and rotates the card to y
    /// -90, z -10 over 1 s. iTween then calls the matching completeWorldN by name through
    /// SendMessage on this object, which turns the card to 0 and sets the flag back to true.
    /// Renaming those methods breaks the callback.
    /// </summary>
    private void xulydongcuainfotour() {
        if (!isworld) {
            sWorldInfo.SetActive(false);
            iTween.RotateTo(sWorld, iTween.Hash(new object[]{"x", 0, "y", -90, "z", -10, "time", 1f, "oncomplete", "completeWorld0", "onCompleteTarget", base.gameObject}));
        }
        if (!ischina) {
            schinainfo.SetActive(false);
            iTween.RotateTo(sChina, iTween.Hash(new object[]{"x", 0, "y", -90, "z", -10, "time", 1f, "oncomplete", "completeWorld2", "onCompleteTarget", base.gameObject}));
        }
        if (!isindia) {
            sindiainfo.SetActive(false);
            iTween.RotateTo(sIndia, iTween.Hash(new object[]{"x", 0, "y", -90, "z", -10, "time", 1f, "oncomplete", "completeWorld3", "onCompleteTarget", base.gameObject}));
        }
        if (!isgerman) {
            sgermaninfo.SetActive(false);
            iTween.RotateTo(sGerMan, iTween.Hash(new object[]{"x", 0, "y", -90, "z", -10, "time", 1f, "oncomplete", "completeWorld4", "onCompleteTarget", base.gameObject}));
        }
        if (!isamerican) {
            samericalinfo.SetActive(false);
            iTween.RotateTo(sAmerica, iTween.Hash(new object[]{"x", 0, "y", -90, "z", -10, "time", 1f, "oncomplete", "completeWorld5", "onCompleteTarget", base.gameObject}));
        }
    }

    /// <summary>
    /// Refuses entry only when the player has less money than the fee and also fewer jewels than
    /// the jewel price. For example, with fee 10000 and jewel price 5, a player with 8000 money and
    /// 6 jewels passes. On refusal it shows the required amount, swaps the list and profile for the
    /// request frame, and returns false.
    /// </summary>
    private bool checkmoney(int tourid) {
        if (UnityPluginForWindowsPhone.ShareNetWork.player.moneys < UnityPluginForWindowsPhone.ShareNetWork.moneytour[tourid] && UnityPluginForWindowsPhone.ShareNetWork.player.jewel < UnityPluginForWindowsPhone.ShareNetWork.jeweltour[tourid]) {
            isshowdialog = true;
            tvReqMoney.GetComponent<UILabel>().text = string.Empty + UnityPluginForWindowsPhone.ShareNetWork.moneytour[tourid];
            ScrollTour.SetActive(false);
            sFrofile.SetActive(false);
            sFrameReq.SetActive(true);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Opens the shop only when no gold purchase is in progress, isdangogameovertattay is false and
    /// iGameOver is not 5. iCallShop is set before the scene load so the Shop scene can read it.
    /// </summary>
    public void CallYes() {
        if (!MuaGoldControl.inmuagold && !UnityPluginForWindowsPhone.ShareNetWork.isdangogameovertattay && UnityPluginForWindowsPhone.ShareNetWork.iGameOver != 5) {
            UnityPluginForWindowsPhone.ShareNetWork.iCallShop = 1;
            AutoFade.LoadLevel("Shop", 0.5f, 0.2f, UnityEngine.Color.clear);
        }
    }

    /// <summary>
    /// Closes the not-enough-money frame and brings back the tournament list and the profile.
    /// </summary>
    public void CallNo() {
        isshowdialog = false;
        sFrameReq.SetActive(false);
        ScrollTour.SetActive(true);
        sFrofile.SetActive(true);
    }

    /// <summary>
    /// Picks the card whose x is strictly closest to the camera's x; only x is compared. For
    /// example, with the camera at 10, card 1 at 9 and card 2 at 12, card 1 wins and currView
    /// becomes 1. If two cards are equally close, no branch matches and the result falls back to 0.
    /// </summary>
    private void initcurrentView() {
        float cameraX = ViewCamera.transform.position.x;
        float worldX = sWorld.transform.position.x;
        float chinaX = sChina.transform.position.x;
        float indiaX = sIndia.transform.position.x;
        float germanX = sGerMan.transform.position.x;
        float americaX = sAmerica.transform.position.x;
        if (System.Math.Abs(cameraX - worldX) < System.Math.Abs(cameraX - chinaX) && System.Math.Abs(cameraX - worldX) < System.Math.Abs(cameraX - indiaX) && System.Math.Abs(cameraX - worldX) < System.Math.Abs(cameraX - germanX) && System.Math.Abs(cameraX - worldX) < System.Math.Abs(cameraX - americaX)) {
            currView = 0;
        } else if (System.Math.Abs(cameraX - chinaX) < System.Math.Abs(cameraX - worldX) && System.Math.Abs(cameraX - chinaX) < System.Math.Abs(cameraX - indiaX) && System.Math.Abs(cameraX - chinaX) < System.Math.Abs(cameraX - germanX) && System.Math.Abs(cameraX - chinaX) < System.Math.Abs(cameraX - americaX)) {
            currView = 1;
        } else if (System.Math.Abs(cameraX - indiaX) < System.Math.Abs(cameraX - worldX) && System.Math.Abs(cameraX - indiaX) < System.Math.Abs(cameraX - chinaX) && System.Math.Abs(cameraX - indiaX) < System.Math.Abs(cameraX - germanX) && System.Math.Abs(cameraX - indiaX) < System.Math.Abs(cameraX - americaX)) {
            currView = 2;
        } else if (System.Math.Abs(cameraX - germanX) < System.Math.Abs(cameraX - worldX) && System.Math.Abs(cameraX - germanX) < System.Math.Abs(cameraX - chinaX) && System.Math.Abs(cameraX - germanX) < System.Math.Abs(cameraX - indiaX) && System.Math.Abs(cameraX - germanX) < System.Math.Abs(cameraX - americaX)) {
            currView = 3;
        } else if (System.Math.Abs(cameraX - americaX) < System.Math.Abs(cameraX - worldX) && System.Math.Abs(cameraX - americaX) < System.Math.Abs(cameraX - chinaX) && System.Math.Abs(cameraX - americaX) < System.Math.Abs(cameraX - germanX) && System.Math.Abs(cameraX - americaX) < System.Math.Abs(cameraX - indiaX)) {
            currView = 4;
        } else {
            currView = 0;
        }
    }

    /// <summary>
    /// Resyncs currView from positions and flips any open card back before moving one card to the
    /// right. From card 4 the increment gives 5, which matches no branch, so the camera stays where
    /// it is.
    /// </summary>
    public void CallNext() {
        initcurrentView();
        xulydongcuainfotour();
        if (currView < 7) {
            currView++;
            if (currView == 0) {
                iTween.MoveTo(ViewCamera, sWorld.transform.position, 0.5f);
            } else if (currView == 1) {
                iTween.MoveTo(ViewCamera, sChina.transform.position, 0.5f);
            } else if (currView == 2) {
                iTween.MoveTo(ViewCamera, sIndia.transform.position, 0.5f);
            } else if (currView == 3) {
                iTween.MoveTo(ViewCamera, sGerMan.transform.position, 0.5f);
            } else if (currView == 4) {
                iTween.MoveTo(ViewCamera, sAmerica.transform.position, 0.5f);
            }
        }
    }

    /// <summary>
    /// Mirror of CallNext that moves one card to the left. On card 0 the guard stops the decrement,
    /// so nothing moves.
    /// </summary>
    public void CallPrev() {
        initcurrentView();
        xulydongcuainfotour();
        if (currView > 0) {
            currView--;
            if (currView == 0) {
                iTween.MoveTo(ViewCamera, sWorld.transform.position, 0.5f);
            } else if (currView == 1) {
                iTween.MoveTo(ViewCamera, sChina.transform.position, 0.5f);
            } else if (currView == 2) {
                iTween.MoveTo(ViewCamera, sIndia.transform.position, 0.5f);
            } else if (currView == 3) {
                iTween.MoveTo(ViewCamera, sGerMan.transform.position, 0.5f);
            } else if (currView == 4) {
                iTween.MoveTo(ViewCamera, sAmerica.transform.position, 0.5f);
            }
        }
    }

    /// <summary>
    /// Returns from the tournament view to the menu view by swapping the active panels and scroll
    /// views; this scene is not unloaded.
    /// </summary>
    public void CallBack() {
        ScrollTourView.SetActive(false);
        PanelTour.SetActive(false);
        ScrollMenuView.SetActive(true);
        PanelMenu.SetActive(true);
    }

    /// <summary>
    /// First half of the flip to the rules side: the flag goes false at once and the card turns to
    /// y 90 over 1 s, edge-on to the camera, before completeWorld runs.
    /// </summary>
    public void CallInfoWorld() {
        isworld = false;
        iTween.RotateTo(sWorld, iTween.Hash(new object[]{"x", 0, "y", 90, "time", 1f, "oncomplete", "completeWorld", "onCompleteTarget", base.gameObject}));
    }

    /// <summary>
    /// At the edge-on point the front face is hidden and the card keeps turning to y 180 over 1.5
    /// s. The rules face is shown by the coroutine 0.4 s later, part way through that turn.
    /// </summary>
    private void completeWorld() {
        sWorldContent.SetActive(false);
        base.StartCoroutine(completeWorld180());
        UnityEngine.Vector3 rotation = new UnityEngine.Vector3(0f, 180f, 0f);
        iTween.RotateTo(sWorld, rotation, 1.5f);
    }

    /// <summary>
    /// Delays showing the rules face so it appears only after the card has turned away from
    /// edge-on.
    /// </summary>
    private System.Collections.IEnumerator completeWorld180() {
        yield return new UnityEngine.WaitForSeconds(0.4f);
        sWorldInfo.SetActive(true);
    }

    /// <summary>
    /// Same two-stage flip as CallInfoWorld for card 1, finished by completeChiNa.
    /// </summary>
    public void CallInfoChiNa() {
        ischina = false;
        iTween.RotateTo(sChina, iTween.Hash(new object[]{"x", 0, "y", 90, "time", 1f, "oncomplete", "completeChiNa", "onCompleteTarget", base.gameObject}));
    }

    /// <summary>
    /// Same as completeWorld for card 1: hide the front, turn to y 180, show the rules after 0.4 s.
    /// </summary>
    private void completeChiNa() {
        schinacontent.SetActive(false);
        base.StartCoroutine(completeChiNa180());
        UnityEngine.Vector3 rotation = new UnityEngine.Vector3(0f, 180f, 0f);
        iTween.RotateTo(sChina, rotation, 1.5f);
    }

    private System.Collections.IEnumerator completeChiNa180() {
        yield return new UnityEngine.WaitForSeconds(0.4f);
        schinainfo.SetActive(true);
    }

    /// <summary>
    /// Same two-stage flip as CallInfoWorld for card 2, finished by completeIndia.
    /// </summary>
    public void CallInfoIndia() {
        isindia = false;
        iTween.RotateTo(sIndia, iTween.Hash(new object[]{"x", 0, "y", 90, "time", 1f, "oncomplete", "completeIndia", "onCompleteTarget", base.gameObject}));
    }

    private void completeIndia() {
        sindiacontent.SetActive(false);
        base.StartCoroutine(completeIndia180());
        UnityEngine.Vector3 rotation = new UnityEngine.Vector3(0f, 180f, 0f);
        iTween.RotateTo(sIndia, rotation, 1.5f);
    }

    private System.Collections.IEnumerator completeIndia180() {
        yield return new UnityEngine.WaitForSeconds(0.4f);
        sindiainfo.SetActive(true);
    }

    /// <summary>
    /// Same two-stage flip as CallInfoWorld for card 3, finished by completeGerMan.
    /// </summary>
    public void CallInfoGerMan() {
        isgerman = false;
        iTween.RotateTo(sGerMan, iTween.Hash(new object[]{"x", 0, "y", 90, "time", 1f, "oncomplete", "completeGerMan", "onCompleteTarget", base.gameObject}));
    }

    private void completeGerMan() {
        sgermancontent.SetActive(false);
        base.StartCoroutine(completeGerMan180());
        UnityEngine.Vector3 rotation = new UnityEngine.Vector3(0f, 180f, 0f);
        iTween.RotateTo(sGerMan, rotation, 1.5f);
    }

    private System.Collections.IEnumerator completeGerMan180() {
        yield return new UnityEngine.WaitForSeconds(0.4f);
        sgermaninfo.SetActive(true);
    }

    /// <summary>
    /// Same two-stage flip as CallInfoWorld for card 4, finished by completeAmerical.
    /// </summary>
    public void CallInfoAmerical() {
        isamerican = false;
        iTween.RotateTo(sAmerica, iTween.Hash(new object[]{"x", 0, "y", 90, "time", 1f, "oncomplete", "completeAmerical", "onCompleteTarget", base.gameObject}));
    }

    private void completeAmerical() {
        samericalcontent.SetActive(false);
        base.StartCoroutine(completeAmerical180());
        UnityEngine.Vector3 rotation = new UnityEngine.Vector3(0f, 180f, 0f);
        iTween.RotateTo(sAmerica, rotation, 1.5f);
    }

    private System.Collections.IEnumerator completeAmerical180() {
        yield return new UnityEngine.WaitForSeconds(0.4f);
        samericalinfo.SetActive(true);
    }

    /// <summary>
    /// Posts an incrementing id and reads a reply of sections split by '|'. Section 0 is host:port,
    /// section 1 fills moneysimple, section 2 moneytour, section 3 moneyresultchungkettour, and
    /// section 4 numgetluckybox, each as ':'-separated integers. Whatever the reply, it finally
    /// clears baotri and resets the TCP session.
    /// </summary>
    private System.Collections.IEnumerator doWWW() {
        // Restores the last saved port, or 1919 if none is stored, before the reply can override
        // it.
        UnityPluginForWindowsPhone.ShareNetWork.port = UnityEngine.PlayerPrefs.GetInt("_port", 1919);
        string url = "http://203.0.113.10:8082/WSMobile/webresources/ranking/readContent2";
        UnityEngine.WWWForm post = new UnityEngine.WWWForm();
        // cacheid is incremented first and the new value is posted, so each request sends a
        // different id.
        post.AddField("id", UnityPluginForWindowsPhone.ShareNative.cacheid = UnityPluginForWindowsPhone.ShareNative.cacheid + 1);
        UnityEngine.WWW www = new UnityEngine.WWW(url, post);
        yield return www;
        // An empty or missing reply skips every section, but the reset steps after this block
        // still run.
        if (www != null && www.text != null && !www.text.Equals(string.Empty)) {
            string data = www.text;
            string[] sections = data.Split(new char[]{'|'});
            string[] address = sections[0].Split(new char[]{':'});
            int parsedPort;
            // Host and port are changed only when the port parses as a number from 1 to 65535, and
            // the port is saved for the next session. A reply like "host:abc" leaves both as they
            // were.
            if (address.Length > 1 && int.TryParse(address[1], out parsedPort) && parsedPort > 0 && parsedPort <= 65535) {
                UnityPluginForWindowsPhone.ShareNetWork.defIP = address[0].Trim();
                UnityPluginForWindowsPhone.ShareNetWork.port = parsedPort;
                UnityEngine.PlayerPrefs.SetInt("_port", UnityPluginForWindowsPhone.ShareNetWork.port);
            }
            if (sections.Length > 1) {
                string[] values = sections[1].Split(new char[]{':'});
                int i = 0;
                // Copies at most as many values as the target array holds; entries that do not
                // parse keep their old value. Values are multiplied by 1000, so "10:20" becomes
                // 10000 and 20000. The multiplication is unchecked, so a value above int.MaxValue
                // / 1000 wraps.
                while (i < values.Length && i < UnityPluginForWindowsPhone.ShareNetWork.moneysimple.Length) {
                    int value;
                    if (int.TryParse(values[i], out value)) {
                        UnityPluginForWindowsPhone.ShareNetWork.moneysimple[i] = value * 1000;
                    }
                    i++;
                }
            }
            if (sections.Length > 2) {
                string[] values = sections[2].Split(new char[]{':'});
                int i = 0;
                while (i < values.Length && i < UnityPluginForWindowsPhone.ShareNetWork.moneytour.Length) {
                    int value;
                    if (int.TryParse(values[i], out value)) {
                        UnityPluginForWindowsPhone.ShareNetWork.moneytour[i] = value * 1000;
                    }
                    i++;
                }
            }
            if (sections.Length > 3) {
                string[] values = sections[3].Split(new char[]{':'});
                int i = 0;
                while (i < values.Length && i < UnityPluginForWindowsPhone.ShareNetWork.moneyresultchungkettour.Length) {
                    int value;
                    if (int.TryParse(values[i], out value)) {
                        UnityPluginForWindowsPhone.ShareNetWork.moneyresultchungkettour[i] = value * 1000;
                    }
                    i++;
                }
            }
            if (sections.Length > 4) {
                string[] values = sections[4].Split(new char[]{':'});
                int i = 0;
                // Lucky box counts are stored as sent, without the factor of 1000.
                while (i < values.Length && i < UnityPluginForWindowsPhone.ShareNative.numgetluckybox.Length) {
                    int value;
                    if (int.TryParse(values[i], out value)) {
                        UnityPluginForWindowsPhone.ShareNative.numgetluckybox[i] = value;
                    }
                    i++;
                }
            }
        }
        refreshTourMoney();
        // baotri is cleared even when the reply was empty, so the next tap on a card goes through
        // the normal entry path.
        UnityPluginForWindowsPhone.ShareNetWork.baotri = 0;
        UnityPluginForWindowsPhone.ShareNetWork.dstr3 = "con15";
        UnityPluginForWindowsPhone.ShareNetWork.session.setnullTCP();
    }

    /// <summary>
    /// While baotri is non-zero, a tap only starts doWWW and the player has to tap again to enter.
    /// On the front face it checks funds for index 1, stores tourId 1, hides the header and footer,
    /// logs the event and loads Tournament. On the rules face the tap flips the card back instead.
    /// </summary>
    public void CallChiNa() {
        if (UnityPluginForWindowsPhone.ShareNetWork.baotri != 0) {
            base.StartCoroutine(doWWW());
            return;
        }
        if (ischina) {
            if (checkmoney(1)) {
                UnityPluginForWindowsPhone.ShareNetWork.player.tourId = 1;
                BottomPublic.SetActive(false);
                TopLogo.SetActive(false);
                sgoogleanalytics.LogEvent("TOUR CHINA", "Call find Player", "Tour", 0L);
                AutoFade.LoadLevel("Tournament", 0.5f, 0.2f, UnityEngine.Color.clear);
            }
        } else {
            // Flips card 1 back; completeWorld2 finishes the turn and restores the front.
            iTween.RotateTo(sChina, iTween.Hash(new object[]{"x", 0, "y", -90, "time", 1f, "oncomplete", "completeWorld2", "onCompleteTarget", base.gameObject}));
        }
    }

    /// <summary>
    /// Second half of a flip back: front shown, rules hidden, card turned to y 0 over 1.5 s. The
    /// flag is set true right away, so the card accepts entry taps before the turn has finished.
    /// </summary>
    private void completeWorld2() {
        schinacontent.SetActive(true);
        schinainfo.SetActive(false);
        UnityEngine.Vector3 rotation = new UnityEngine.Vector3(0f, 0f, 0f);
        iTween.RotateTo(sChina, rotation, 1.5f);
        ischina = true;
    }

    /// <summary>
    /// Same entry flow as CallChiNa, for index 2.
    /// </summary>
    public void CallIndia() {
        if (UnityPluginForWindowsPhone.ShareNetWork.baotri != 0) {
            base.StartCoroutine(doWWW());
            return;
        }
        if (isindia) {
            if (checkmoney(2)) {
                UnityPluginForWindowsPhone.ShareNetWork.player.tourId = 2;
                BottomPublic.SetActive(false);
                TopLogo.SetActive(false);
                sgoogleanalytics.LogEvent("TOUR INDIA", "Call find Player", "Tour", 0L);
                AutoFade.LoadLevel("Tournament", 0.5f, 0.2f, UnityEngine.Color.clear);
            }
        } else {
            iTween.RotateTo(sIndia, iTween.Hash(new object[]{"x", 0, "y", -90, "time", 1f, "oncomplete", "completeWorld3", "onCompleteTarget", base.gameObject}));
        }
    }

    /// <summary>
    /// Second half of the flip back for card 2, same as completeWorld2.
    /// </summary>
    private void completeWorld3() {
        sindiacontent.SetActive(true);
        sindiainfo.SetActive(false);
        UnityEngine.Vector3 rotation = new UnityEngine.Vector3(0f, 0f, 0f);
        iTween.RotateTo(sIndia, rotation, 1.5f);
        isindia = true;
    }

    /// <summary>
    /// Same entry flow as CallChiNa, for index 3.
    /// </summary>
    public void CallGerman() {
        if (UnityPluginForWindowsPhone.ShareNetWork.baotri != 0) {
            base.StartCoroutine(doWWW());
            return;
        }
        if (isgerman) {
            if (checkmoney(3)) {
                UnityPluginForWindowsPhone.ShareNetWork.player.tourId = 3;
                BottomPublic.SetActive(false);
                TopLogo.SetActive(false);
                sgoogleanalytics.LogEvent("TOUR GERMAN", "Call find Player", "Tour", 0L);
                AutoFade.LoadLevel("Tournament", 0.5f, 0.2f, UnityEngine.Color.clear);
            }
        } else {
            iTween.RotateTo(sGerMan, iTween.Hash(new object[]{"x", 0, "y", -90, "time", 1f, "oncomplete", "completeWorld4", "onCompleteTarget", base.gameObject}));
        }
    }

    /// <summary>
    /// Second half of the flip back for card 3, same as completeWorld2.
    /// </summary>
    private void completeWorld4() {
        sgermancontent.SetActive(true);
        sgermaninfo.SetActive(false);
        UnityEngine.Vector3 rotation = new UnityEngine.Vector3(0f, 0f, 0f);
        iTween.RotateTo(sGerMan, rotation, 1.5f);
        isgerman = true;
    }

    /// <summary>
    /// Same entry flow as CallChiNa, for index 4, but it logs no analytics event.
    /// </summary>
    public void CallAmerical() {
        if (UnityPluginForWindowsPhone.ShareNetWork.baotri != 0) {
            base.StartCoroutine(doWWW());
            return;
        }
        if (isamerican) {
            if (checkmoney(4)) {
                UnityPluginForWindowsPhone.ShareNetWork.player.tourId = 4;
                BottomPublic.SetActive(false);
                TopLogo.SetActive(false);
                AutoFade.LoadLevel("Tournament", 0.5f, 0.2f, UnityEngine.Color.clear);
            }
        } else {
            iTween.RotateTo(sAmerica, iTween.Hash(new object[]{"x", 0, "y", -90, "time", 1f, "oncomplete", "completeWorld5", "onCompleteTarget", base.gameObject}));
        }
    }

    /// <summary>
    /// Second half of the flip back for card 4, same as completeWorld2.
    /// </summary>
    private void completeWorld5() {
        samericalcontent.SetActive(true);
        samericalinfo.SetActive(false);
        UnityEngine.Vector3 rotation = new UnityEngine.Vector3(0f, 0f, 0f);
        iTween.RotateTo(sAmerica, rotation, 1.5f);
        isamerican = true;
    }

    /// <summary>
    /// Same entry flow as CallChiNa, for index 0, logged under the vietnam label.
    /// </summary>
    public void CallWorld() {
        if (UnityPluginForWindowsPhone.ShareNetWork.baotri != 0) {
            base.StartCoroutine(doWWW());
            return;
        }
        if (isworld) {
            if (checkmoney(0)) {
                UnityPluginForWindowsPhone.ShareNetWork.player.tourId = 0;
                BottomPublic.SetActive(false);
                TopLogo.SetActive(false);
                sgoogleanalytics.LogEvent("TOUR VIETNAM", "Call find Player", "Tour", 0L);
                AutoFade.LoadLevel("Tournament", 0.5f, 0.2f, UnityEngine.Color.clear);
            }
        } else {
            iTween.RotateTo(sWorld, iTween.Hash(new object[]{"x", 0, "y", -90, "time", 1f, "oncomplete", "completeWorld0", "onCompleteTarget", base.gameObject}));
        }
    }

    /// <summary>
    /// Second half of the flip back for card 0, same as completeWorld2.
    /// </summary>
    private void completeWorld0() {
        sWorldContent.SetActive(true);
        sWorldInfo.SetActive(false);
        UnityEngine.Vector3 rotation = new UnityEngine.Vector3(0f, 0f, 0f);
        iTween.RotateTo(sWorld, rotation, 1.5f);
        isworld = true;
    }
}
