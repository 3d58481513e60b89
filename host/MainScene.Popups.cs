using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    partial class MainScene
    {
        static void Panel<T>(T popup, float right, float left) where T : Component
        {
            var type = typeof(T);
            type.GetField("panelAnimDuration").SetValue(popup, 0.3f);
            type.GetField(right == 0 ? "panelUpPosY" : "panelRightPosX").SetValue(popup, right == 0 ? 10f : right);
            type.GetField(right == 0 ? "panelDefaultPosY" : "panelDefaultPosX").SetValue(popup, 0f);
            type.GetField(right == 0 ? "panelDownPosY" : "panelLeftPosX").SetValue(popup, left);
        }

        static List<GameObject> Stars(GameObject parent, string name, bool active)
        {
            var stars = new List<GameObject>();
            for (int i = 0; i < 5; i++)
                stars.Add(Obj(name + (i + 1), parent, -1f + 0.5f * i, 1f, active));
            return stars;
        }

        void Popups()
        {
            daily = Script<DailyRewardService>("DailyReward", active: false);
            daily.blinkAnimDuration = 0.5f;
            daily.noOfLoops = 6;
            Say(nameof(UpdateText.dailyReward), daily.gameObject);
            Say(nameof(UpdateText.dailyRewardClaim), daily.gameObject);
            daily.rewardGlowImage = new List<Image>();
            daily.rewardList = new List<DailyRewardService.RewardData>();
            int[] values = { 10000, 5, 20000, 10, 50000 };
            for (int i = 1; i <= 5; i++)
            {
                var day = Obj("day" + i, daily.gameObject);
                Say("day" + i, day);
                daily.rewardGlowImage.Add(Image(day, "glow"));
                var claim = Button(day, "claim");
                claim.interactable = false;
                daily.rewardList.Add(new DailyRewardService.RewardData
                {
                    isCurrency1 = i % 2 == 1,
                    isCurrency2 = i % 2 == 0,
                    key = "day" + i,
                    rewardValue = values[i - 1],
                    tickObj = Obj("tick", day, active: false),
                    claimButton = claim,
                    handObj = Obj("hand", day, active: false),
                });
            }
            Widgets(daily);

            languagePopup = Script<LanguagePopup>("LanguagePopup", active: false);
            Panel(languagePopup, 6f, -6f);
            languagePopup.languageButtonsTransform = new List<Transform>();
            languagePopup.tickObj = new List<GameObject>();
            foreach (var name in new[] { "english", "arabic", "german", "spanish", "french", "italian", "portuguese",
                "chineseSimplified", "chineseTraditional", "russian", "korean", "japanese", "turkish" })
            {
                var button = Button(languagePopup.gameObject, name + "Button");
                typeof(LanguagePopup).GetField(name + "Button").SetValue(languagePopup, button);
                languagePopup.languageButtonsTransform.Add(button.transform);
                languagePopup.tickObj.Add(Obj("tick", button.gameObject, active: false));
            }
            Widgets(languagePopup);

            Shop();
            Lose();
            Win();
            Fortune();
            SocialPopups();

            common = Widgets(Script<CommonPopup>("CommonPopup", active: false));

            screenshot = Script<ShareScreenshotScript>("ShareScreenshot");
            screenshot.shareText = "Look at my win! https://example.com/game";
            screenshot.panelObject = Obj("panel", screenshot.gameObject, active: false);
            screenshot.closeButton = Button(screenshot.panelObject, "closeButton");
            screenshot.shareButton = Button(screenshot.panelObject, "shareButton");
            screenshot.shareImage = Obj("shareImage", screenshot.panelObject).AddComponent<RawImage>();
        }

        void Shop()
        {
            shop = Script<ShopPopup>("ShopPopup", active: false);
            var s = shop.gameObject;
            Panel(shop, 0f, -10f);
            shop.quoteAnimDuration = 0.3f;
            shop.quotePanelTransform = Obj("quotePanel", s).transform;
            shop.quoteText = Label(shop.quotePanelTransform.gameObject, "quoteText");
            shop.videoAdCurrency1Reward = 1000;
            shop.currency1PackReward = 50000;
            shop.currency2PackReward = 50;
            shop.megaPackCurrency1Reward = 100000;
            shop.megaPackCurrency2Reward = 100;
            shop.royalPackCurrency1Reward = 200000;
            shop.royalPackCurrency2Reward = 200;
            shop.videoAdsButton = Button(s, "videoAdsButton");
            Say(nameof(UpdateText.shopYeah), shop.videoAdsButton.gameObject);
            shop.noAdsBuyObj = Obj("noAdsBuy", s);
            Say(nameof(UpdateText.noAds), shop.noAdsBuyObj);
            shop.noAdsButton = Button(shop.noAdsBuyObj, "noAdsButton");
            shop.noAdsButtonText = Label(shop.noAdsBuyObj, "noAdsButtonText");
            shop.musicPackBuyObj = Obj("musicPackBuy", s);
            Say(nameof(UpdateText.musicOneName), shop.musicPackBuyObj);
            shop.musicPackButton = Button(shop.musicPackBuyObj, "musicPackButton");
            shop.musicPackButtonText = Label(shop.musicPackBuyObj, "musicPackButtonText");
            Say(nameof(UpdateText.megaOffer), s);
            Say(nameof(UpdateText.sale), s);
            shop.iconShakeDuration = 1f;
            shop.iconShakeStrength = 0.2f;
            shop.royalPackBuyObj = Obj("royalPackBuy", s);
            Say(nameof(UpdateText.royalOffer), shop.royalPackBuyObj);
            Say(nameof(UpdateText.musicTwoName), shop.royalPackBuyObj);
            Say(nameof(UpdateText.royalSale), shop.royalPackBuyObj);
            Say(nameof(UpdateText.OneTimeOffer), shop.royalPackBuyObj);
            shop.shakeIcon = Obj("shakeIcon", shop.royalPackBuyObj).transform;
            shop.royalPackButton = Button(shop.royalPackBuyObj, "royalPackButton");
            shop.royalPackButtonText = Label(shop.royalPackBuyObj, "royalPackButtonText");
            shop.restoreButton = Button(s, "restoreButton");
            shop.restoreButtonText = Say(nameof(UpdateText.restorePurchases), shop.restoreButton.gameObject);
            Widgets(shop);
            foreach (var sold in new[] { shop.noAdsSoldObj, shop.musicPackSoldObj, shop.royalPackSoldObj })
                sold.SetActive(false);
            iap.shopPopup = shop;
            heyzap.shopPopup = shop;
            framework.shopPopup = shop;
            menu.shopPopup = shop;
            musicPlayer.shopPopup = shop;
        }

        void Lose()
        {
            lose = Script<LoseGamePopup>("LoseGamePopup", active: false);
            var l = lose.gameObject;
            lose.bigPanelAnimDuration = 0.4f;
            lose.smallPanelAnimDuration = 0.2f;
            lose.losePanel1IntialPos = new Vector3(-6, 3, 0);
            lose.losePanel1FinalPos = new Vector3(0, 3, 0);
            lose.losePanel2IntialPos = new Vector3(6, 2, 0);
            lose.losePanel2FinalPos = new Vector3(0, 2, 0);
            lose.losePanel3IntialPos = new Vector3(-6, 1, 0);
            lose.losePanel3FinalPos = new Vector3(0, 1, 0);
            lose.losePanel4IntialPos = new Vector3(6, 0, 0);
            lose.losePanel4FinalPos = new Vector3(0, 0, 0);
            lose.losePanel5IntialPos = new Vector3(-6, -1, 0);
            lose.losePanel5FinalPos = new Vector3(0, -1, 0);
            lose.buttonPanelIntialPos = new Vector3(0, -8, 0);
            lose.buttonPanelFinalPos = new Vector3(0, -3, 0);
            for (int i = 1; i <= 5; i++)
                typeof(LoseGamePopup).GetField("losePanel" + i + "Transform").SetValue(lose, Obj("losePanel" + i, l).transform);
            lose.losePanel1Text = Label(lose.losePanel1Transform.gameObject, "losePanel1Text");
            for (int i = 2; i <= 5; i++)
                Say("loseDialogue" + i, ((Transform)typeof(LoseGamePopup).GetField("losePanel" + i + "Transform").GetValue(lose)).gameObject);
            lose.backToLevelButtonObj = Obj("backToLevel", l);
            lose.backToLevelButton = Button(lose.backToLevelButtonObj, "backToLevelButton");
            lose.reviveGemButton = Button(l, "reviveGemButton");
            Say(nameof(UpdateText.revenge), lose.reviveGemButton.gameObject);
            lose.glowAnimDuration = 0.5f;
            lose.glowAnimLoops = -1;
            Widgets(lose);
            lose.frameworkManager = framework;
            lose.heyzapManager = heyzap;
            lose.shopPopup = shop;
            lose.currencyUtility = currency;
            framework.loseGamePopup = lose;
        }

        void Win()
        {
            win = Script<WinGamePopup>("WinGamePopup", active: false);
            var w = win.gameObject;
            foreach (var field in new[] { "win", "gameCash", "levelCompleted", "health70", "enemyDestroyed90", "shadeBonus", "total" })
                Say(field, w);
            win.shadeBonus = new List<int> { 100, 200, 300, 400, 500 };
            win.stars = new List<GameObject>();
            for (int i = 1; i <= 3; i++)
                win.stars.Add(Obj("star" + i, w, active: false));
            win.doubleCashButton = Button(w, "doubleCashButton");
            Say(nameof(UpdateText.doubleCash), win.doubleCashButton.gameObject);
            Button(w, "screenshotButton").onClick.AddListener(() => screenshot.TakeScreenShot());
            Widgets(win);
            win.frameworkManager = framework;
            win.heyzapManager = heyzap;
            win.currencyUtility = currency;
            win.dialogue = dialogue;
            heyzap.winGamePopup = win;
            framework.winPopup = win;
        }

        void Fortune()
        {
            spinnerPopup = Script<SpinnerPopup>("SpinnerPopup", active: false);
            var p = spinnerPopup.gameObject;
            spinnerPopup.reward1Currency1 = 5000;
            spinnerPopup.reward2Currency2 = 5;
            spinnerPopup.reward3Currency1 = 20000;
            spinnerPopup.reward4Currency2 = 20;
            spinnerPopup.bladeDefaultSpinSpeed = 30f;
            spinnerPopup.bladeSpinSpeed = 360f;
            spinnerPopup.spinnerSpeed = 95f;
            spinnerPopup.spinnerAngles = new List<float> { 0f, 36f, 108f, 180f, 252f, 324f };
            spinnerPopup.pointerDefaultPos = new Vector3(0, 2.5f, 0);
            spinnerPopup.pointerFinalPos = new Vector3(0, 2.2f, 0);
            spinnerPopup.pointerMoveAnimDuration = 0.2f;
            spinnerPopup.panelAnimDuration = 0.4f;
            spinnerPopup.panelUpPosY = 10f;
            spinnerPopup.panelDefaultPosY = 0f;
            spinnerPopup.panelDownPosY = -10f;
            spinnerPopup.starAnimDuration = 0.3f;
            spinnerPopup.emptyStars = Stars(p, "emptyStar", true);
            spinnerPopup.filledStars = Stars(p, "filledStar", false);
            spinnerPopup.maxScale = new Vector3(2, 2, 2);
            spinnerPopup.defaultScale = Vector3.one;
            spinnerPopup.YeahButton = Button(p, "YeahButton");
            Say(nameof(UpdateText.fortuneYeah), spinnerPopup.YeahButton.gameObject);
            Say(nameof(UpdateText.fortuneDescription), p);
            Say(nameof(UpdateText.fortuneChance), p);
            Widgets(spinnerPopup);
            spinnerPopup.frameWorkManager = framework;
            spinnerPopup.musicPlayerService = musicService;
            spinnerPopup.powerSpawner = canvasPowers;
            spinnerPopup.currencyUtility = currency;
            spinner.spinnerPopup = spinnerPopup;
        }

        void SocialPopups()
        {
            instagram = Script<InstagramPopup>("InstagramPopup", active: false);
            instagram.link = "https://www.instagram.com/";
            instagram.rewardDuration = 3f;
            instagram.currency1Reward = 5000;
            instagram.claimedObj = Obj("claimed", instagram.gameObject, active: false);
            Say(nameof(UpdateText.instagram_claimed), instagram.claimedObj);
            Say(nameof(UpdateText.subscribeReward), instagram.gameObject);
            Panel(instagram, 6f, -6f);
            instagram.laterButton = Button(instagram.gameObject, "laterButton");
            Say(nameof(UpdateText.instagram_later), instagram.laterButton.gameObject);
            instagram.yesButton = Button(instagram.gameObject, "yesButton");
            Say(nameof(UpdateText.instagram_yeah), instagram.yesButton.gameObject);
            instagram.carAnimation = Car("car", instagram.gameObject);
            Widgets(instagram);

            facebook = Script<FacebookPopup>("FacebookPopup", active: false);
            facebook.link = "https://www.facebook.com/";
            facebook.rewardDuration = 3f;
            facebook.currency1Reward = 5000;
            facebook.claimedObj = Obj("claimed", facebook.gameObject, active: false);
            Say(nameof(UpdateText.facebook_claimed), facebook.claimedObj);
            Say(nameof(UpdateText.likeReward), facebook.gameObject);
            Panel(facebook, 6f, -6f);
            facebook.laterButton = Button(facebook.gameObject, "laterButton");
            Say(nameof(UpdateText.facebook_later), facebook.laterButton.gameObject);
            facebook.yesButton = Button(facebook.gameObject, "yesButton");
            Say(nameof(UpdateText.facebook_yeah), facebook.yesButton.gameObject);
            facebook.carAnimation = Car("car", facebook.gameObject);
            Widgets(facebook);

            share = Script<SharePopup>("SharePopup", active: false);
            share.shareString = "https://example.com/game";
            share.imageTexture = new Texture2D(512, 512);
            share.currency1Reward = 5000;
            share.claimedObj = Obj("claimed", share.gameObject, active: false);
            Say(nameof(UpdateText.share_claimed), share.claimedObj);
            Say(nameof(UpdateText.shareReward), share.gameObject);
            Panel(share, 6f, -6f);
            share.pictureAnimDuration = 0.5f;
            share.pictureLargeSize = new Vector3(1.5f, 1.5f, 1.5f);
            share.pictureDefaultSize = Vector3.one;
            share.laterButton = Button(share.gameObject, "laterButton");
            Say(nameof(UpdateText.share_later), share.laterButton.gameObject);
            share.yesButton = Button(share.gameObject, "yesButton");
            Say(nameof(UpdateText.share_share), share.yesButton.gameObject);
            Widgets(share);

            rate = Script<RatePopup>("RatePopup", active: false);
            rate.link = "https://example.com/store/rate";
            rate.rewardDuration = 3f;
            rate.currency1Reward = 5000;
            rate.currency2Reward = 10;
            rate.claimedObj = Obj("claimed", rate.gameObject, active: false);
            Say(nameof(UpdateText.rate_claimed), rate.claimedObj);
            Say(nameof(UpdateText.rateReward), rate.gameObject);
            Panel(rate, 6f, -6f);
            rate.animDuration = 0.2f;
            rate.emptyStars = Stars(rate.gameObject, "emptyStar", true);
            rate.filledStars = Stars(rate.gameObject, "filledStar", false);
            rate.maxScale = new Vector3(2, 2, 2);
            rate.defaultScale = Vector3.one;
            rate.laterButton = Button(rate.gameObject, "laterButton");
            Say(nameof(UpdateText.rate_later), rate.laterButton.gameObject);
            rate.yesButton = Button(rate.gameObject, "yesButton");
            Say(nameof(UpdateText.rate_rate), rate.yesButton.gameObject);
            rate.carAnimation = Car("car", rate.gameObject);
            Widgets(rate);

            social.instagramPopup = instagram;
            social.facebookPopup = facebook;
            social.sharePopup = share;
            social.ratePopup = rate;
            foreach (var popup in new MonoBehaviour[] { instagram, facebook, share, rate })
            {
                popup.GetType().GetField("frameworkManager").SetValue(popup, framework);
                popup.GetType().GetField("currencyUtility").SetValue(popup, currency);
                popup.GetType().GetField("powerSpawner").SetValue(popup, canvasPowers);
            }
        }

        /// <summary>The links that run across the scene's parts.</summary>
        void Link()
        {
            framework.updateText = updateText;
            framework.gameManager = gameManager;
            framework.dailyRewardService = daily;
            daily.frameworkManager = framework;
            daily.powerSpawner = canvasPowers;
            daily.currencyUtility = currency;
            framework.language.languagePopup = languagePopup;
            languagePopup.updateText = updateText;
            menu.languagePopup = languagePopup;
            shop.frameWorkManager = framework;
            shop.iapService = iap;
            shop.musicPlayerService = musicService;
            shop.heyzapManager = heyzap;
            shop.powerSpawner = canvasPowers;
            shop.dialogue = dialogue;
            shop.currencyUtility = currency;
        }
    }
}
