/*
 * Drives the hero select, equipment, pet, wing, mount, weapon and power-up screens through the
 * host's typed commands, from the start screen onward, and checks item counts and levels, the
 * current and browsed ids, and the panel texts shown. Each test gets a fresh world from GameTest's
 * constructor, so the payment result code starts at 2, which leaves purchases unpaid; a test sets
 * it to 1 only where it wants a paid purchase. OpenHeroSelect is the usual way in, and
 * OpenEquipment builds on it with four opened levels. Buttons that no tap can reach make Do throw
 * ArgumentException, which some tests assert.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HeroTests : GameTest
{
    /// <summary>
    /// Looks up the inventory entry for that item id; the tests compare its Count or level before
    /// and after a purchase or upgrade.
    /// </summary>
    static LItem Item(int itemid)
    {
        return LItemManager.Instance.GetItem(itemid);
    }

    // Hero select from the start screen; for a player past the guide with that many levels opened, if given.
    static void OpenHeroSelect(int levels = 0)
    {
        // With the default 0 no level is opened, so the player is still in the guide: hero select
        // shows the training text, and the story-mode button cannot be tapped (J08 relies on
        // this).
        if (levels > 0) Play.OpenLevels(levels);
        // Seven seconds let the start screen finish before PastNotice dismisses the notice; the
        // half-second after the tap gives hero select time to open before the tests read its
        // instance.
        Wait(7);
        Play.PastNotice();
        Do("LoginPanelMgr.SetToSelectRolePanel");
        Wait(0.5f);
    }

    static void OpenEquipment()
    {
        // Four opened levels put the player past the guide, where SetToStateMode can be tapped;
        // the one-second wait lets the equipment screen come up before OtherUpgradePanel is read.
        OpenHeroSelect(4);
        Do("SelectRolePanelMgr.SetToStateMode");
        Wait(1);
    }

    static int ActiveDigits(UnityEngine.UI.Image[] digits)
    {
        // Counts the shown digit images of a power display, which is the number of digits in the
        // value: a power of 400 shows 3.
        return digits.Count(d => d.gameObject.activeSelf);
    }

    [Fact]
    public void J08_HeroSelect_OpensOnTheOwnedHeroWithTheGuideModeAndPower()
    {
        OpenHeroSelect();
        string screen = Screen();
        Assert.Contains("[SelectRolePanelMgr]", screen);
        Assert.Contains("训练模式", screen);
        Assert.DoesNotContain("无尽模式", screen);
        Assert.Throws<System.ArgumentException>(() => Do("SelectRolePanelMgr.SetToStateMode"));    // hidden in the guide
        Assert.True(AllRoleMgr.instance.players[0].activeSelf);
        Assert.False(SelectRolePanelMgr.instance.unlockBtn.activeSelf);
        Assert.Equal(3, ActiveDigits(SelectRolePanelMgr.instance.totalPowerImgs));    // 400: hero and weapon at level 1
    }

    [Fact]
    public void J08_ModeButtons_FollowTheGuideAndTheOpenedLevels()
    {
        // Here a level is opened only after the start screen's wait, and one level is enough to
        // change the mode button texts checked below.
        Wait(7);
        Play.OpenLevels(1);
        Play.PastNotice();
        Do("LoginPanelMgr.SetToSelectRolePanel");
        Assert.Contains("关卡模式", Screen());
        Assert.DoesNotContain("无尽模式", Screen());
        Do("SelectRolePanelMgr.SetBackFunc");
        Assert.Contains("[LoginPanelMgr]", Screen());
        // Adding 3 of item 4 and waiting 1.2 s changes which mode buttons hero select shows when
        // reopened: the endless text appears and the training text is gone.
        LItemManager.Instance.AddItem(4, 3);
        Wait(1.2f);
        Do("LoginPanelMgr.SetToSelectRolePanel");
        Assert.Contains("无尽模式", Screen());
        Assert.DoesNotContain("训练模式", Screen());
    }

    [Fact]
    public void J08_BackFromFight_ReopensHeroSelectAndLeavesTheFightState()
    {
        OpenHeroSelect();
        Do("SelectRolePanelMgr.SetToTrainMode");
        // The host's Class@Object form taps SetEnterLevel on the LevelData of the object named
        // Level26; four seconds bring the fight up so isInFighting is set.
        Do("LevelData@Level26.SetEnterLevel");
        Wait(4);
        Assert.True(UImgr.isInFighting);
        QuitFight();
        Assert.Empty(Exceptions);    // the main city's managers build no fight
        Assert.False(UImgr.isInFighting);
        Assert.False(UImgr.isBackFromFight);
        Assert.Contains("[SelectRolePanelMgr]", Screen());
        Assert.True(AllRoleMgr.instance.players[0].activeSelf);
    }

    [Fact]
    public void J09_BuyHero_UnpaidStaysLockedPaidUnlocks()
    {
        OpenHeroSelect();
        // SetRightBtn moves only the browsed hero (curTempPlayerId 1) and keeps the current hero
        // at 0; for this unowned hero the unlock button shows with the price 10.
        Do("SelectRolePanelMgr.SetRightBtn");
        Wait(1);
        Assert.Equal(1, PlayerDataMgr.instance.curTempPlayerId);
        Assert.Equal(0, PlayerDataMgr.instance.curPlayerId);
        Assert.True(SelectRolePanelMgr.instance.unlockBtn.activeSelf);
        Assert.Equal("10", SelectRolePanelMgr.instance.priceText.text);
        // The first buy runs with payment code 2 and changes nothing: no item, same current hero.
        // Code 1 then makes the purchase succeed, and the hero becomes current with the unlock
        // button hidden.
        Do("SelectRolePanelMgr.SetBuyPlayer");
        Wait(0.5f);
        Assert.Equal(0, Item(1002).Count);
        Assert.Equal(0, PlayerDataMgr.instance.curPlayerId);
        com.dorteza.PaymentSdkV2.PaymentJoy.ChargeResultCode = 1;
        Do("SelectRolePanelMgr.SetBuyPlayer");
        Wait(0.5f);
        Assert.Equal(1, Item(1002).Count);
        Assert.Equal(1, PlayerDataMgr.instance.curPlayerId);
        Assert.False(SelectRolePanelMgr.instance.unlockBtn.activeSelf);
    }

    [Fact]
    public void J09_Browse_WrapsAroundAndOnlyOwnedHeroesBecomeCurrent()
    {
        OpenHeroSelect();
        // Left from hero 0 wraps to 3 and right from 3 wraps back to 0, so the strip's ends are 0
        // and 3; hero 0 is owned, so browsing back to it also makes it current.
        Do("SelectRolePanelMgr.SetLeftBtn");
        Assert.Equal(3, PlayerDataMgr.instance.curTempPlayerId);
        Assert.False(AllRoleMgr.instance.players[0].activeSelf);
        Assert.True(AllRoleMgr.instance.players[3].activeSelf);
        Do("SelectRolePanelMgr.SetRightBtn");
        Assert.Equal(0, PlayerDataMgr.instance.curTempPlayerId);
        Assert.Equal(0, PlayerDataMgr.instance.curPlayerId);
    }

    [Fact]
    public void J10_StoryMode_OwnedHeroGoesToTheEquipmentScreen()
    {
        OpenEquipment();
        // Story mode sets the Normal level type, and the owned hero goes straight to the equipment
        // screen in place of hero select.
        Assert.Equal(LevelType.Normal, UImgr.instance.currentLevelType);
        Assert.Contains("[OtherUpgradePanel]", Screen());
        Assert.DoesNotContain("[SelectRolePanelMgr]", Screen());
    }

    [Fact]
    public void J10_Modes_TrainingGoesToTrainingAndAnUnownedHeroIsOfferedFirst()
    {
        OpenHeroSelect(4);
        Do("SelectRolePanelMgr.SetToTrainMode");
        Assert.Contains("[TrainSelectLevelPanel]", Screen());
        Assert.DoesNotContain("[SelectRolePanelMgr]", Screen());

        Do("TrainSelectLevelPanel.SetBackFunc");
        // After going back, ClosePopups clears the offers that greet a player past the guide, so
        // hero select is the screen checked.
        Play.ClosePopups();
        Assert.Contains("[SelectRolePanelMgr]", Screen());
        // With the unowned hero 1 browsed, endless mode sets the Endless type but stays on hero
        // select and asks about that hero first.
        Do("SelectRolePanelMgr.SetRightBtn");
        Wait(1);
        Do("SelectRolePanelMgr.SetToEndlessState");
        Assert.Equal(LevelType.Endless, UImgr.instance.currentLevelType);
        Assert.Contains("英雄2？", Screen());
        Assert.Contains("[SelectRolePanelMgr]", Screen());
        // "no" goes on with the owned hero; back at hero select its property panel shows again, upgrade and all
        Do("WhetherContinuePanel.SetBtnNo");
        Wait(1);
        Do("OtherUpgradePanel.SetBackFunc");
        Wait(1);
        Do("PlayerPropertyPanelMgr.SetUpgradeProperty");
        // With no coins the property panel's upgrade is refused, and the message box shows the
        // refusal.
        Assert.Equal("金币不足", UImgr.instance.GetComponentInChildren<MessageController>().messageText.text);
    }

    [Fact]
    public void J11_UpgradeHero_WithCoinsOnlyAndShowsThePowerUp()
    {
        OpenHeroSelect();    // the camera arrives at the owned hero and its panel shows
        // The hero's upgrade price reads 4000, so the first tap, with none of item 2 owned, keeps
        // level 1 and opens no power-up popup.
        Assert.Equal("4000", PlayerPropertyPanelMgr.instance.needMoney.text);
        Do("PlayerPropertyPanelMgr.SetUpgradeProperty");
        Assert.Equal(1, Item(1001).level);
        Assert.DoesNotContain("[PowerUpPanel]", Screen());

        // Exactly 4000 of item 2 pays for one level and leaves that item at 0, which ties the cost
        // to the price shown.
        LItemManager.Instance.AddItem(2, 4000);
        Do("PlayerPropertyPanelMgr.SetUpgradeProperty");
        Assert.Equal(2, Item(1001).level);
        Assert.Equal(0, Item(2).Count);
        Assert.Equal("2", PlayerPropertyPanelMgr.instance.levelText.text);
        Assert.True(PowerUpPanel.instance.gameObject.activeSelf);
        // The popup records a power of 700, against the 400 that hero select shows with hero and
        // weapon at level 1.
        Assert.Equal(700, UImgr.instance.oldTotalPower);
    }

    [Fact]
    public void J12_EquipmentTabs_EquipAndUnequipAnOwnedPet()
    {
        OpenEquipment();
        Assert.True(AllRoleMgr.instance.players[0].activeInHierarchy);    // the hero is in the preview
        // Type 0 is the pet strip; Split gives one more piece than there are occurrences, so
        // Length - 1 counts five cells marked as not owned.
        Do("OtherUpgradePanel.SetSelectType 0");
        Assert.Equal(5, Screen().Split("未拥有").Length - 1);
        // Once item 101 is owned, tapping cell 0 equips pet 0, and a second tap on the same cell
        // unequips it, back to -1.
        LItemManager.Instance.AddItem(101, 1);
        Do("ItemElement@0.SetSelectItem");
        Assert.Equal(0, PetDataMgr.instance.curPetId);
        Do("ItemElement@0.SetSelectItem");
        Assert.Equal(-1, PetDataMgr.instance.curPetId);

        // Cell 1 is not owned: selecting it only moves the panel's itemId and shows the unlock
        // button, and no pet is equipped.
        Do("ItemElement@1.SetSelectItem");
        Assert.Equal(1, OtherUpgradePanel.instance.itemId);
        Assert.Equal(-1, PetDataMgr.instance.curPetId);
        Assert.True(OtherUpgradePanel.instance.unlockBtn.activeSelf);

        // Type 3 is the weapon tab; it shows the weapon text and hides the item strip.
        Do("OtherUpgradePanel.SetSelectType 3");
        Assert.Contains("武器觉醒", Screen());
        Assert.False(OtherUpgradePanel.instance.itemPanel.gameObject.activeSelf);
        Do("OtherUpgradePanel.SetBackFunc");
        Play.ClosePopups();    // the gift offers that greet a player past the guide
        Assert.Contains("[SelectRolePanelMgr]", Screen());
    }

    [Fact]
    public void J12_Arrows_WrapAroundTheStrip()
    {
        OpenEquipment();
        Do("OtherUpgradePanel.SetSelectType 1");
        // In the wing strip (type 1), SetSlideRight lands on 3 and SetSlideLeft then on 0; the
        // browsed wing follows itemId.
        Do("OtherUpgradePanel.SetSlideRight");
        Assert.Equal(3, OtherUpgradePanel.instance.itemId);
        Assert.Equal(3, WingDataMgr.instance.curTempWingId);
        Do("OtherUpgradePanel.SetSlideLeft");
        Assert.Equal(0, OtherUpgradePanel.instance.itemId);
    }

    [Fact]
    public void J13_UnlockPet_DiamondsOrFragmentsAndEquipsIt()
    {
        OpenEquipment();
        Do("OtherUpgradePanel.SetSelectType 0");
        // With nothing to pay, the unlock leaves pet item 101 unowned.
        Do("OtherUpgradePanel.SetUnlockThing");
        Assert.Equal(0, Item(101).Count);

        // 200 of item 1 is spent in full: item 101 becomes owned and pet 0 is equipped, its unlock
        // button hides and the gain panel opens.
        LItemManager.Instance.AddItem(1, 200);
        Do("OtherUpgradePanel.SetUnlockThing");
        Assert.Equal(1, Item(101).Count);
        Assert.Equal(0, Item(1).Count);
        Assert.Equal(0, PetDataMgr.instance.curPetId);
        Assert.False(OtherUpgradePanel.instance.unlockBtn.activeSelf);
        Assert.Contains("[GainThingPanel]", Screen());

        // Cell 1 is selected by calling ItemElement directly on the static cell list; 30 of item
        // 602, spent in full, then unlocks item 102 and equips pet 1.
        OtherUpgradePanel.tempItems[1].GetComponent<ItemElement>().SetSelectItem();
        LItemManager.Instance.AddItem(602, 30);
        Do("OtherUpgradePanel.SetUnlockThing");
        Assert.Equal(1, Item(102).Count);
        Assert.Equal(0, Item(602).Count);
        Assert.Equal(1, PetDataMgr.instance.curPetId);
    }

    [Fact]
    public void J13_UnlockPackage_UnpaidNothingPaidEquipsItsContents()
    {
        OpenEquipment();
        // The screen opens on a pack whose index offsets the ids checked below; for pack 0 these
        // are 501 (unpaid, still 0) and 201 (paid, owned).
        int pack = OtherUpgradePanel.instance.itemId;
        Do("OtherUpgradePanel.SetUnlockThing");
        Wait(0.5f);
        Assert.Equal(0, Item(501 + pack).Count);
        com.dorteza.PaymentSdkV2.PaymentJoy.ChargeResultCode = 1;
        Do("OtherUpgradePanel.SetUnlockThing");
        Wait(0.5f);
        Assert.Equal(1, Item(201 + pack).Count);
        // A paid pack equips the pet, wing and mount of the pack's own index.
        Assert.Equal(pack, PetDataMgr.instance.curPetId);
        Assert.Equal(pack, WingDataMgr.instance.curWingId);
        Assert.Equal(pack, MountDataMgr.instance.curMountId);
    }

    [Fact]
    public void J14_Next_StoryGoesToLevelSelectEndlessToPreGame()
    {
        OpenEquipment();
        Do("OtherUpgradePanel.SetNextState");
        Assert.Contains("[SelectLevelPanelMgr]", Screen());
        Assert.DoesNotContain("[OtherUpgradePanel]", Screen());

        // Backing out twice and past the popups returns to hero select, where endless mode sends
        // the same Next button to the pre-game panel.
        Do("SelectLevelPanelMgr.SetBackFunc");
        Do("OtherUpgradePanel.SetBackFunc");
        Play.ClosePopups();
        Do("SelectRolePanelMgr.SetToEndlessState");
        Do("OtherUpgradePanel.SetNextState");
        Assert.Contains("[PreGamePanelMgr]", Screen());
    }

    [Fact]
    public void J14_Next_OffersAnUnownedPetAndEquipsAnOwnedOne()
    {
        OpenEquipment();
        Do("OtherUpgradePanel.SetSelectType 0");
        // With unowned pet 1 shown on the pet tab, Next asks about it and stays on the equipment
        // screen.
        Do("OtherUpgradePanel.SetNextState");
        Assert.Contains("宠物1？", Screen());
        Assert.Contains("[OtherUpgradePanel]", Screen());

        // After backing out of the question and owning item 101, Next equips pet 0 and goes on to
        // level select.
        Do("WhetherContinuePanel.SetBackFunc");
        LItemManager.Instance.AddItem(101, 1);
        Do("OtherUpgradePanel.SetNextState");
        Assert.Equal(0, PetDataMgr.instance.curPetId);
        Assert.Contains("[SelectLevelPanelMgr]", Screen());
    }

    [Fact]
    public void J15_UpgradePet_CoinsRefusedWhenShortThenLevelTwo()
    {
        OpenEquipment();
        LItemManager.Instance.AddItem(101, 1);
        Do("OtherUpgradePanel.SetSelectType 0");
        // The pet's price reads 2000: the tap without coins keeps level 1, and exactly 2000 of
        // item 2 then gives level 2 and the power-up popup.
        Assert.Equal("2000", PetPropertyPanel.instance.needMoney.text);
        Do("PetPropertyPanel.SetUpgradeProperty");
        Assert.Equal(1, Item(101).level);

        LItemManager.Instance.AddItem(2, 2000);
        Do("PetPropertyPanel.SetUpgradeProperty");
        Assert.Equal(2, Item(101).level);
        Assert.Equal("2", PetPropertyPanel.instance.levelText.text);
        Assert.True(PowerUpPanel.instance.gameObject.activeSelf);
    }

    [Fact]
    public void J15_UnownedMount_ShowsNoUpgrade()
    {
        OpenEquipment();
        // Type 2 is the mount tab; for an unowned mount the property panel shows, with the upgrade
        // button hidden and the next-level HP text empty.
        Do("OtherUpgradePanel.SetSelectType 2");
        Assert.True(MountPropertyPanel.instance.gameObject.activeSelf);
        Assert.False(MountPropertyPanel.instance.upgradeBtn.activeSelf);
        Assert.Equal("", MountPropertyPanel.instance.nextMaxHpText.text);
    }

    [Fact]
    public void J16_WeaponAwaken_UnpaidKeepsTheLevelPaidMakesItFull()
    {
        OpenHeroSelect(4);
        // Endless mode takes the equipment screen's Next to the pre-game panel, whose weapon
        // button lists only the first weapon.
        Do("SelectRolePanelMgr.SetToEndlessState");
        Do("OtherUpgradePanel.SetNextState");
        Wait(1);
        Do("PreGamePanelMgr.SetEnterWeaponPanel");
        Assert.Contains("武器1", Screen());
        Assert.DoesNotContain("武器2", Screen());
        Assert.True(WeaponPanel.instance.btnOneKeyFullLevel.activeSelf);
        // Unpaid (code 2), the one-key full level leaves item 401 at 1; paid, it sets level 5 in
        // one step, hides the button and shows the power-up popup.
        Do("WeaponPanel.SetOneKeyFullLevel");
        Wait(0.5f);
        Assert.Equal(1, Item(401).level);
        com.dorteza.PaymentSdkV2.PaymentJoy.ChargeResultCode = 1;
        Do("WeaponPanel.SetOneKeyFullLevel");
        Wait(0.5f);
        Assert.Equal(5, Item(401).level);
        Assert.False(WeaponPanel.instance.btnOneKeyFullLevel.activeSelf);
        Assert.True(PowerUpPanel.instance.gameObject.activeSelf);
        Do("WeaponPanel.SetBackFunc");
        Assert.Contains("[PreGamePanelMgr]", Screen());
    }

    [Fact]
    public void J16_WeaponTab_UpgradeOneLevelWithCoins()
    {
        OpenEquipment();
        Do("OtherUpgradePanel.SetSelectType 3");
        // Without coins the weapon stays at 1; exactly 3000 of item 2 raises it one level and is
        // spent to 0.
        Do("WeaponPropertyPanel.SetUpgradeProperty");
        Assert.Equal(1, Item(401).level);
        LItemManager.Instance.AddItem(2, 3000);
        Do("WeaponPropertyPanel.SetUpgradeProperty");
        Assert.Equal(2, Item(401).level);
        Assert.Equal(0, Item(2).Count);
    }

    [Fact]
    public void J17_PowerUpPopup_ShowsThenClosesAndRunsTheNextStepOnce()
    {
        Wait(1);
        int runs = 0;
        List<string> errors = new List<string>();
        // This local listener collects exceptions only while the popup rolls, and is removed
        // before the asserts.
        Application.LogCallback log = (text, stack, type) => { if (type == LogType.Exception) errors.Add(text); };
        Application.logMessageReceived += log;
        // autoToNextPanel is counted through runs; the popup must call it exactly once as it
        // closes and then clear it to null.
        UImgr.instance.autoToNextPanel = () => runs++;
        // SetOpenSelf stores the given power, 1234, in oldTotalPower; 2.5 s is enough for the
        // popup to roll and close.
        PowerUpPanel.SetOpenSelf(1234);
        Assert.Equal(1234, UImgr.instance.oldTotalPower);
        Assert.Contains("[PowerUpPanel]", Screen());
        Wait(2.5f);
        Application.logMessageReceived -= log;
        Assert.Empty(errors);    // the roll does not touch the success screen
        Assert.False(PowerUpPanel.instance.gameObject.activeSelf);
        Assert.Equal(1, runs);
        Assert.Null(UImgr.instance.autoToNextPanel);
    }

    [Fact]
    public void J17_EquipmentPower_ArrowOnlyWhenTheShownThingRaisesIt()
    {
        OpenEquipment();
        Assert.True(OtherUpgradePanel.instance.powerUpArrow.activeSelf);    // a pack's pet, wing and mount shown
        Do("OtherUpgradePanel.SetSelectType 0");
        Assert.True(OtherUpgradePanel.instance.powerUpArrow.activeSelf);    // pet 1 shown, none equipped
        LItemManager.Instance.AddItem(101, 1);
        // Equipping pet 0 makes the shown pet the equipped one, so the arrow hides; the total
        // power still shows three digits.
        Do("ItemElement@0.SetSelectItem");
        Assert.False(OtherUpgradePanel.instance.powerUpArrow.activeSelf);
        Assert.Equal(3, ActiveDigits(OtherUpgradePanel.instance.totalPowerImgs));
    }
}
