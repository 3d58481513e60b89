/*
 * Builds the popups in code: the daily reward, language chooser, shop, lose and win popups,
 * fortune spinner, social popups, common popup and screenshot sharer. Each is created through
 * Script, inactive except the screenshot one, given hand-set values and child widgets, and
 * finished with Widgets. Popups runs the builders in a fixed order, and later builders read
 * objects made by earlier ones, such as the shop that Lose hands to its popup. Labels with
 * translated text go into updateText fields. Link wires the references among framework, daily
 * reward, language popup and shop, so it must run after Popups.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    partial class MainScene
    {
        /// <summary>
        /// Five star images in a row at y 1, with x stepping by 0.5 from -1 to 1; they are named
        /// name1 to name5 and share the given active state.
        /// </summary>
        static List<GameObject> Stars(GameObject parent, string name, bool active)
        {
            var stars = new List<GameObject>();
            for (int i = 0; i < 5; i++)
                stars.Add(Obj(name + (i + 1), parent, -1f + 0.5f * i, 1f, active).AddComponent<Image>().gameObject);
            return stars;
        }

        void Popups()
        {
            daily = Script<DailyRewardService>("DailyReward", active: false);
            daily.blinkAnimDuration = 0.5f;
            daily.noOfLoops = 6;
            updateText.dailyReward = Label(daily.gameObject, "dailyReward");
            updateText.dailyRewardClaim = Label(daily.gameObject, "dailyRewardClaim");
            daily.rewardGlowImage = new List<Image>();
            daily.rewardList = new List<DailyRewardService.RewardData>();
            // One reward value per day, read as values[i - 1] in the loop.
            int[] values = { 10000, 5, 20000, 10, 50000 };
            var dayLabels = new List<Text>();
            // Each day object holds its label, a glow image, a claim button and hidden tick and
            // hand images. Odd days pay currency 1 and even days currency 2: day 1 pays 10000 of
            // currency 1 and day 2 pays 5 of currency 2.
            for (int i = 1; i <= 5; i++)
            {
                var day = Obj("day" + i, daily.gameObject);
                dayLabels.Add(Label(day, "day" + i));
                daily.rewardGlowImage.Add(Image(day, "glow"));
                var claim = Button(day, "claim");
                // Every claim button starts non-interactable.
                claim.interactable = false;
                daily.rewardList.Add(new DailyRewardService.RewardData
                {
                    isCurrency1 = i % 2 == 1,
                    isCurrency2 = i % 2 == 0,
                    key = "day" + i,
                    rewardValue = values[i - 1],
                    tickObj = Image(day, "tick", active: false).gameObject,
                    claimButton = claim,
                    handObj = Image(day, "hand", active: false).gameObject,
                });
            }
            // The day labels are collected in their own list so they can be handed to updateText
            // after the loop, in day order.
            updateText.day1 = dayLabels[0];
            updateText.day2 = dayLabels[1];
            updateText.day3 = dayLabels[2];
            updateText.day4 = dayLabels[3];
            updateText.day5 = dayLabels[4];
            Widgets(daily);

            languagePopup = Script<LanguagePopup>("LanguagePopup", active: false);
            languagePopup.panelAnimDuration = 0.3f;
            languagePopup.panelRightPosX = 6f;
            languagePopup.panelDefaultPosX = 0f;
            languagePopup.panelLeftPosX = -6f;
            // Both lists must exist before the LanguageButton calls, which append to them; the
            // order of the calls below sets each language's index in both lists.
            languagePopup.languageButtonsTransform = new List<Transform>();
            languagePopup.tickObj = new List<GameObject>();
            languagePopup.englishButton = LanguageButton("englishButton");
            languagePopup.arabicButton = LanguageButton("arabicButton");
            languagePopup.germanButton = LanguageButton("germanButton");
            languagePopup.spanishButton = LanguageButton("spanishButton");
            languagePopup.frenchButton = LanguageButton("frenchButton");
            languagePopup.italianButton = LanguageButton("italianButton");
            languagePopup.portugueseButton = LanguageButton("portugueseButton");
            languagePopup.chineseSimplifiedButton = LanguageButton("chineseSimplifiedButton");
            languagePopup.chineseTraditionalButton = LanguageButton("chineseTraditionalButton");
            languagePopup.russianButton = LanguageButton("russianButton");
            languagePopup.koreanButton = LanguageButton("koreanButton");
            languagePopup.japaneseButton = LanguageButton("japaneseButton");
            languagePopup.turkishButton = LanguageButton("turkishButton");
            Widgets(languagePopup);

            Shop();
            Lose();
            Win();
            Fortune();
            SocialPopups();

            // Widgets returns its target, so the popup is created and filled in one expression.
            common = Widgets(Script<CommonPopup>("CommonPopup", active: false));

            // Unlike the other popups, this object starts active; only its panel, which holds the
            // close and share buttons and the share image, starts hidden.
            screenshot = Script<ShareScreenshotScript>("ShareScreenshot");
            screenshot.shareText = "Look at my win! https://example.com/game";
            screenshot.panelObject = Obj("panel", screenshot.gameObject, active: false);
            screenshot.closeButton = Button(screenshot.panelObject, "closeButton");
            screenshot.shareButton = Button(screenshot.panelObject, "shareButton");
            screenshot.shareImage = Obj("shareImage", screenshot.panelObject).AddComponent<RawImage>();
        }

        /// <summary>A language's button with its tick, added in LocalizationLanguage order.</summary>
        UnityEngine.UI.Button LanguageButton(string name)
        {
            // Reads the languagePopup field, so the popup must be assigned before the first call.
            var button = Button(languagePopup.gameObject, name);
            languagePopup.languageButtonsTransform.Add(button.transform);
            // Each tick is added together with its button, which keeps the two lists the same
            // length and in the same order.
            languagePopup.tickObj.Add(Image(button.gameObject, "tick", active: false).gameObject);
            return button;
        }

        void Shop()
        {
            shop = Script<ShopPopup>("ShopPopup", active: false);
            var s = shop.gameObject;
            shop.panelAnimDuration = 0.3f;
            shop.panelUpPosY = 10f;
            shop.panelDefaultPosY = 0f;
            shop.panelDownPosY = -10f;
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
            shop.noAdsBuyObj = Obj("noAdsBuy", s);
            updateText.noAds = Label(shop.noAdsBuyObj, "noAds");
            shop.noAdsButton = Button(shop.noAdsBuyObj, "noAdsButton");
            shop.noAdsButtonText = Label(shop.noAdsBuyObj, "noAdsButtonText");
            shop.musicPackBuyObj = Obj("musicPackBuy", s);
            updateText.musicOneName = Label(shop.musicPackBuyObj, "musicOneName");
            shop.musicPackButton = Button(shop.musicPackBuyObj, "musicPackButton");
            shop.musicPackButtonText = Label(shop.musicPackBuyObj, "musicPackButtonText");
            updateText.megaOffer = Label(s, "megaOffer");
            updateText.sale = Label(s, "sale");
            shop.iconShakeDuration = 1f;
            shop.iconShakeStrength = 0.2f;
            shop.royalPackBuyObj = Obj("royalPackBuy", s);
            updateText.royalOffer = Label(shop.royalPackBuyObj, "royalOffer");
            updateText.musicTwoName = Label(shop.royalPackBuyObj, "musicTwoName");
            updateText.royalSale = Label(shop.royalPackBuyObj, "royalSale");
            updateText.OneTimeOffer = Label(shop.royalPackBuyObj, "OneTimeOffer");
            shop.shakeIcon = Obj("shakeIcon", shop.royalPackBuyObj).transform;
            shop.royalPackButton = Button(shop.royalPackBuyObj, "royalPackButton");
            shop.royalPackButtonText = Label(shop.royalPackBuyObj, "royalPackButtonText");
            shop.restoreButton = Button(s, "restoreButton");
            // The same Text serves as the shop's restore button label and as updateText's
            // restorePurchases.
            shop.restoreButtonText = updateText.restorePurchases = Label(shop.restoreButton.gameObject, "restorePurchases");
            // Must run before the lines below: closeButton and the three sold objects are not set
            // above, so Widgets creates them, and the next lines use them.
            Widgets(shop);
            updateText.shopYeah = Label(shop.closeButton.gameObject, "shopYeah");
            // Each sold marker gets an Image and is then hidden.
            foreach (var sold in new[] { shop.noAdsSoldObj, shop.musicPackSoldObj, shop.royalPackSoldObj })
            {
                sold.AddComponent<Image>();
                sold.SetActive(false);
            }
            // The shop is handed to the other parts that hold a shop reference; each of them must
            // already exist.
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
            // Panels 1 to 5 sit one unit apart, from y 3 down to -1, and alternate sides: each
            // starts at x -6 or 6 and ends at x 0. The button panel rises from y -8 to -3.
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
            // The panel transforms are created at the popup's origin, not at the start positions
            // above.
            lose.losePanel1Transform = Obj("losePanel1", l).transform;
            lose.losePanel2Transform = Obj("losePanel2", l).transform;
            lose.losePanel3Transform = Obj("losePanel3", l).transform;
            lose.losePanel4Transform = Obj("losePanel4", l).transform;
            lose.losePanel5Transform = Obj("losePanel5", l).transform;
            // Panel 1's text belongs to the popup, while panels 2 to 5 take their labels from
            // updateText.
            lose.losePanel1Text = Label(lose.losePanel1Transform.gameObject, "losePanel1Text");
            updateText.loseDialogue2 = Label(lose.losePanel2Transform.gameObject, "loseDialogue2");
            updateText.loseDialogue3 = Label(lose.losePanel3Transform.gameObject, "loseDialogue3");
            updateText.loseDialogue4 = Label(lose.losePanel4Transform.gameObject, "loseDialogue4");
            updateText.loseDialogue5 = Label(lose.losePanel5Transform.gameObject, "loseDialogue5");
            lose.backToLevelButtonObj = Obj("backToLevel", l);
            lose.backToLevelButton = Button(lose.backToLevelButtonObj, "backToLevelButton");
            lose.reviveGemButton = Button(l, "reviveGemButton");
            updateText.revenge = Label(lose.reviveGemButton.gameObject, "revenge");
            lose.glowAnimDuration = 0.5f;
            lose.glowAnimLoops = -1;
            Widgets(lose);
            lose.frameworkManager = framework;
            lose.heyzapManager = heyzap;
            // Shop has already run in Popups, so shop is set by this point.
            lose.shopPopup = shop;
            lose.currencyUtility = currency;
            framework.loseGamePopup = lose;
        }

        void Win()
        {
            win = Script<WinGamePopup>("WinGamePopup", active: false);
            var w = win.gameObject;
            updateText.win = Label(w, "win");
            updateText.gameCash = Label(w, "gameCash");
            updateText.levelCompleted = Label(w, "levelCompleted");
            updateText.health70 = Label(w, "health70");
            updateText.enemyDestroyed90 = Label(w, "enemyDestroyed90");
            updateText.shadeBonus = Label(w, "shadeBonus");
            updateText.total = Label(w, "total");
            // Five bonus values rising by 100, from 100 to 500.
            win.shadeBonus = new List<int> { 100, 200, 300, 400, 500 };
            win.stars = new List<GameObject>();
            for (int i = 1; i <= 3; i++)
                win.stars.Add(Image(w, "star" + i, active: false).gameObject);
            win.doubleCashButton = Button(w, "doubleCashButton");
            updateText.doubleCash = Label(win.doubleCashButton.gameObject, "doubleCash");
            // The listener reads the screenshot field when it is clicked, not now, so it works
            // even though Popups assigns screenshot after Win returns.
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
            spinnerPopup.spinnerSpeed = 400f;
            spinnerPopup.spinnerAngles = new List<float> { 0f, 36f, 108f, 180f, 252f, 324f };
            spinnerPopup.pointerDefaultPos = new Vector3(0, 2.5f, 0);
            spinnerPopup.pointerFinalPos = new Vector3(0, 2.2f, 0);
            spinnerPopup.pointerMoveAnimDuration = 0.2f;
            spinnerPopup.panelAnimDuration = 0.4f;
            spinnerPopup.panelUpPosY = 10f;
            spinnerPopup.panelDefaultPosY = 0f;
            spinnerPopup.panelDownPosY = -10f;
            spinnerPopup.starAnimDuration = 0.3f;
            // The empty stars start shown and the filled ones hidden, at the same five positions.
            spinnerPopup.emptyStars = Stars(p, "emptyStar", true);
            spinnerPopup.filledStars = Stars(p, "filledStar", false);
            spinnerPopup.maxScale = new Vector3(2, 2, 2);
            spinnerPopup.defaultScale = Vector3.one;
            spinnerPopup.YeahButton = Button(p, "YeahButton");
            updateText.fortuneYeah = Label(spinnerPopup.YeahButton.gameObject, "fortuneYeah");
            updateText.fortuneDescription = Label(p, "fortuneDescription");
            updateText.fortuneChance = Label(p, "fortuneChance");
            Widgets(spinnerPopup);
            spinnerPopup.frameWorkManager = framework;
            spinnerPopup.musicPlayerService = musicService;
            spinnerPopup.powerSpawner = canvasPowers;
            spinnerPopup.currencyUtility = currency;
            // The spinner object gets a reference back to this popup.
            spinner.spinnerPopup = spinnerPopup;
        }

        void SocialPopups()
        {
            // The instagram, facebook and rate popups are built the same way: a reward duration of
            // 3, 5000 of currency 1, a hidden claimed image with its label, panel positions at x
            // 6, 0 and -6, later and yes buttons with labels, and a car from Car. The share popup
            // sets neither a reward duration nor a car.
            instagram = Script<InstagramPopup>("InstagramPopup", active: false);
            instagram.link = "https://www.instagram.com/";
            instagram.rewardDuration = 3f;
            instagram.currency1Reward = 5000;
            instagram.claimedObj = Image(instagram.gameObject, "claimed", active: false).gameObject;
            updateText.instagram_claimed = Label(instagram.claimedObj, "instagram_claimed");
            updateText.subscribeReward = Label(instagram.gameObject, "subscribeReward");
            instagram.panelAnimDuration = 0.3f;
            instagram.panelRightPosX = 6f;
            instagram.panelDefaultPosX = 0f;
            instagram.panelLeftPosX = -6f;
            instagram.frameworkManager = framework;
            instagram.currencyUtility = currency;
            instagram.powerSpawner = canvasPowers;
            instagram.laterButton = Button(instagram.gameObject, "laterButton");
            updateText.instagram_later = Label(instagram.laterButton.gameObject, "instagram_later");
            instagram.yesButton = Button(instagram.gameObject, "yesButton");
            updateText.instagram_yeah = Label(instagram.yesButton.gameObject, "instagram_yeah");
            instagram.carAnimation = Car("car", instagram.gameObject);
            Widgets(instagram);

            facebook = Script<FacebookPopup>("FacebookPopup", active: false);
            facebook.link = "https://www.facebook.com/";
            facebook.rewardDuration = 3f;
            facebook.currency1Reward = 5000;
            facebook.claimedObj = Image(facebook.gameObject, "claimed", active: false).gameObject;
            updateText.facebook_claimed = Label(facebook.claimedObj, "facebook_claimed");
            updateText.likeReward = Label(facebook.gameObject, "likeReward");
            facebook.panelAnimDuration = 0.3f;
            facebook.panelRightPosX = 6f;
            facebook.panelDefaultPosX = 0f;
            facebook.panelLeftPosX = -6f;
            facebook.frameworkManager = framework;
            facebook.currencyUtility = currency;
            facebook.powerSpawner = canvasPowers;
            facebook.laterButton = Button(facebook.gameObject, "laterButton");
            updateText.facebook_later = Label(facebook.laterButton.gameObject, "facebook_later");
            facebook.yesButton = Button(facebook.gameObject, "yesButton");
            updateText.facebook_yeah = Label(facebook.yesButton.gameObject, "facebook_yeah");
            facebook.carAnimation = Car("car", facebook.gameObject);
            Widgets(facebook);

            share = Script<SharePopup>("SharePopup", active: false);
            share.shareString = "https://example.com/game";
            // A blank 512 by 512 texture is created for the share picture.
            share.imageTexture = new Texture2D(512, 512);
            share.currency1Reward = 5000;
            share.claimedObj = Image(share.gameObject, "claimed", active: false).gameObject;
            updateText.share_claimed = Label(share.claimedObj, "share_claimed");
            updateText.shareReward = Label(share.gameObject, "shareReward");
            share.panelAnimDuration = 0.3f;
            share.panelRightPosX = 6f;
            share.panelDefaultPosX = 0f;
            share.panelLeftPosX = -6f;
            share.frameworkManager = framework;
            share.currencyUtility = currency;
            share.powerSpawner = canvasPowers;
            share.pictureAnimDuration = 0.5f;
            share.pictureLargeSize = new Vector3(1.5f, 1.5f, 1.5f);
            share.pictureDefaultSize = Vector3.one;
            share.laterButton = Button(share.gameObject, "laterButton");
            updateText.share_later = Label(share.laterButton.gameObject, "share_later");
            share.yesButton = Button(share.gameObject, "yesButton");
            updateText.share_share = Label(share.yesButton.gameObject, "share_share");
            Widgets(share);

            rate = Script<RatePopup>("RatePopup", active: false);
            rate.link = "https://example.com/store/rate";
            rate.rewardDuration = 3f;
            rate.currency1Reward = 5000;
            // Rate is the only social popup that also pays currency 2.
            rate.currency2Reward = 10;
            rate.claimedObj = Image(rate.gameObject, "claimed", active: false).gameObject;
            updateText.rate_claimed = Label(rate.claimedObj, "rate_claimed");
            updateText.rateReward = Label(rate.gameObject, "rateReward");
            rate.panelAnimDuration = 0.3f;
            rate.panelRightPosX = 6f;
            rate.panelDefaultPosX = 0f;
            rate.panelLeftPosX = -6f;
            rate.frameworkManager = framework;
            rate.currencyUtility = currency;
            rate.powerSpawner = canvasPowers;
            rate.animDuration = 0.2f;
            // As in the spinner popup, the empty stars start shown and the filled ones hidden.
            rate.emptyStars = Stars(rate.gameObject, "emptyStar", true);
            rate.filledStars = Stars(rate.gameObject, "filledStar", false);
            rate.maxScale = new Vector3(2, 2, 2);
            rate.defaultScale = Vector3.one;
            rate.laterButton = Button(rate.gameObject, "laterButton");
            updateText.rate_later = Label(rate.laterButton.gameObject, "rate_later");
            rate.yesButton = Button(rate.gameObject, "yesButton");
            updateText.rate_rate = Label(rate.yesButton.gameObject, "rate_rate");
            rate.carAnimation = Car("car", rate.gameObject);
            Widgets(rate);

            // The social object gets all four popups, each fully built by this point.
            social.instagramPopup = instagram;
            social.facebookPopup = facebook;
            social.sharePopup = share;
            social.ratePopup = rate;
        }

        /// <summary>The links that run across the scene's parts.</summary>
        void Link()
        {
            // Must run after Popups: daily, languagePopup and shop are read here, and a null one
            // would throw on its first assignment.
            framework.updateText = updateText;
            framework.gameManager = gameManager;
            framework.dailyRewardService = daily;
            daily.frameworkManager = framework;
            daily.powerSpawner = canvasPowers;
            daily.currencyUtility = currency;
            // framework.language is reached through framework, so it must already be set there.
            framework.language.languagePopup = languagePopup;
            languagePopup.updateText = updateText;
            menu.languagePopup = languagePopup;
            // These shop fields are not set in Shop, so the shop lacks them until Link runs.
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
