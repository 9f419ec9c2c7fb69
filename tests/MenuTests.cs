/*
 * Drives the game through its screens as a user would, by sending text commands such as clicks,
 * mouse moves and frame advances, then checking what was drawn, logged, loaded or saved. Each
 * class starts from a fresh Initialize run that Play sets up with cleared prefs and no test
 * purchases. The update dialog comes first and is answered with Yes or No before Start, Config or
 * Shop is clicked, and each later screen is reached by clicking through the earlier ones. Saved
 * choices are checked through PlayerPrefs, and purchases are simulated by adding product IDs to
 * Purchaser.TestBought before navigating.
 */
using System.Linq;
using Obtanix.Purchasing;
using UnityEngine;
using Xunit;

public class UpdateDialogTests : Play
{
    [Fact]
    public void YesLogsTheStoreAddressAndShowsTheMenu()
    {
        // One frame after the constructor's frame draws the dialog with a single Label, its
        // message, and no menu buttons yet.
        Do("frames 1");
        Assert.StartsWith("We released renewed application", Shown("Label").Single());
        Assert.DoesNotContain("Config", Shown());
        // The menu is already in the drawn list straight after the Yes click, while Yes is checked
        // as gone only after the following frame.
        Assert.Contains("OpenURL market://details?id=", Logged("click Yes"));
        Assert.Contains("Config", Shown());
        Do("frames 1");
        Assert.DoesNotContain("Yes", Shown());
    }

    [Fact]
    public void JapaneseSystemsGetTheJapaneseMessageAndNoAlsoShowsTheMenu()
    {
        // The language is set after Restart but before the dialog's first drawn frame, and that
        // frame draws the Japanese message.
        Application.systemLanguage = SystemLanguage.Japanese;
        Do("frames 1");
        Assert.StartsWith("リニューアルされたアプリ", Shown("Label").Single());
        Assert.DoesNotContain("OpenURL", Logged("click No"));
        // Right after No, with no frame in between, the dialog's three buttons are still listed
        // ahead of the menu's three.
        Assert.Equal(new[] { "Yes", "No", "X", "Start", "Config", "Shop" }, Shown("Button"));
    }
}

public class MainMenuTests : Play
{
    [Fact]
    public void StartConfigAndShopOpenTheirScenesAndXQuits()
    {
        // Each Back returns to the main menu, and each click is followed by a frame before
        // loadedLevelName is read.
        Do("click No", "click Start", "frames 1");
        Assert.Equal("SelectField", Application.loadedLevelName);
        Do("click Back", "click Config", "frames 1");
        Assert.Equal("Config", Application.loadedLevelName);
        Do("click Back", "click Shop", "frames 1");
        Assert.Equal("Shop", Application.loadedLevelName);
        // Back and a frame on the main menu must not quit; only X sets Engine.Quitted, with no
        // further frame needed.
        Do("click Back", "frames 1");
        Assert.False(Engine.Quitted);
        Do("click X");
        Assert.True(Engine.Quitted);
    }
}

public class SelectFieldTests : Play
{
    /// <summary>
    /// Looked up on each access, so it finds the object in whatever scene is current, including
    /// after the Restart below.
    /// </summary>
    static GUITexture Lock { get { return Find<GUITexture>("Lock"); } }
    /// <summary>
    /// The Skybox material name follows the shown field: Skybox0 for field 0, Skybox1 for field 1.
    /// </summary>
    static Material Sky { get { return Camera.main.GetComponent<Skybox>().material; } }

    [Fact]
    public void ArrowsWrapTheFieldsAndOnlyTheFreeOneCanBeSelectedAndKept()
    {
        Do("click No", "click Start", "frames 1");
        Assert.Equal("Riverside Field", Shown("Label").Single());
        Assert.Equal("Skybox0", Sky.name);
        Assert.False(Lock.enabled);
        // Field 1 is not bought, so its lock shows and no Select button is drawn.
        Do("click >>", "frames 1");
        Assert.Equal(new[] { "Seaside Field" }, Shown("Label"));
        Assert.Equal("Skybox1", Sky.name);
        Assert.True(Lock.enabled);
        Assert.DoesNotContain("Select", Shown());
        // With two fields, >> from index 1 wraps to 0 and << from 0 wraps back to 1.
        Do("click >>", "frames 1");
        Assert.Equal("Riverside Field", Shown("Label").Single());
        Do("click <<", "frames 1");
        Assert.Equal("Seaside Field", Shown("Label").Single());
        // Browsing alone saves the shown index, even for a locked field; the 1 here comes from the
        // last << wrap.
        Assert.Equal(1, PlayerPrefs.GetInt("AirfieldIndex"));

        // Restart keeps the prefs, so SelectField reopens on the saved Seaside Field.
        Restart("Initialize");
        Do("click No", "click Start", "frames 1");
        Assert.Equal("Seaside Field", Shown("Label").Single());
        Do("click <<", "click Select", "frames 1");
        Assert.Equal("SelectPlane", Application.loadedLevelName);
        Assert.Equal(0, Manager.GetAirfieldIndex());
    }

    [Fact]
    public void ABoughtFieldIsUnlocked()
    {
        // Buying the seaside product before navigating hides the lock on field 1 and offers
        // Select.
        Purchaser.TestBought.Add("airfield_seaside");
        Do("click No", "click Start", "click >>", "frames 1");
        Assert.False(Lock.enabled);
        Assert.Contains("Select", Shown());
    }
}

public class SelectPlaneTests : Play
{
    [Fact]
    public void ArrowsSlideToTheOtherPlaneWithWrapAndOnlyAnOwnedOneTakesOff()
    {
        // Entering SelectPlane logs an ad request; ten frames let Trainer, plane 0, be labelled
        // with its clone present.
        Assert.Contains("ad requested", Logged("click No", "click Start", "click Select", "frames 10"));
        Assert.Equal("Trainer", Shown("Label").Single());
        GameObject shown = GameObject.Find("Airplane0(Clone)");
        Assert.NotNull(shown);
        // While the slide to the other plane runs, no label is drawn.
        Do("click >>", "frames 1");
        Assert.Empty(Shown("Label"));
        Do("frames 20");
        Assert.Equal("Aerobat", Shown("Label").Single());
        // Assert.False passes on the old GameObject because a destroyed Unity object converts to
        // false.
        Assert.False(shown);
        Assert.NotNull(GameObject.Find("Airplane1(Clone)"));
        // Plane 1 is not owned, so its lock shows and Take off is not offered.
        Assert.True(Find<GUITexture>("Lock").enabled);
        Assert.DoesNotContain("Take off", Shown());
        Do("click >>", "frames 20");
        Assert.Equal("Trainer", Shown("Label").Single());
        Do("click <<", "frames 20");
        Assert.Equal("Aerobat", Shown("Label").Single());
        Do("click <<", "frames 20", "click Take off", "frames 1");
        Assert.Equal("SelectGameMode", Application.loadedLevelName);
        // Ten frames let the plane screen settle before the second Back.
        Do("click Back", "frames 10", "click Back", "frames 1");
        Assert.Equal("SelectField", Application.loadedLevelName);
    }
}

public class GameModeTests : Play
{
    /// <summary>
    /// Shared path to Game Mode on the free field and plane, checking its single label before each
    /// test goes on.
    /// </summary>
    void ToGameMode()
    {
        Do("click No", "click Start", "click Select", "frames 10", "click Take off", "frames 1");
        Assert.Equal(new[] { "Game Mode" }, Shown("Label"));
    }

    [Fact]
    public void FlyOpensLoadingWhichShowsItsProgressAndLoadsTheChosenField()
    {
        ToGameMode();
        // Fly sets GameMode 0 at once; frame one shows 0%, frame two shows 90% with Airfield0
        // already loaded and no BalloonGame clone.
        Do("click Fly");
        Assert.Equal(0, Manager.GameMode);
        Do("frames 1");
        Assert.Equal("Loading...0%", Shown("Label").Single());
        Do("frames 1");
        Assert.Equal("Loading...90%", Shown("Label").Single());
        Assert.Equal("Airfield0", Application.loadedLevelName);
        Assert.Null(GameObject.Find("BalloonGame(Clone)"));
    }

    [Fact]
    public void BalloonSetsModeOneAndBackReturnsToThePlanes()
    {
        ToGameMode();
        Do("click Back", "frames 1");
        Assert.Equal("SelectPlane", Application.loadedLevelName);
        // Balloon sets GameMode 1, and within two frames Airfield0 loads with a BalloonGame clone.
        Do("frames 10", "click Take off", "click Balloon", "frames 2");
        Assert.Equal(1, Manager.GameMode);
        Assert.Equal("Airfield0", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("BalloonGame(Clone)"));
    }
}

public class SettingsTests : Play
{
    /// <summary>
    /// Lists the enabled images among mode1L to mode4R in mode order, left before right.
    /// </summary>
    static string[] ShownModes()
    {
        return Enumerable.Range(1, 4).SelectMany(m => new[] { "mode" + m + "L", "mode" + m + "R" }).Where(n => Find<GUITexture>(n).enabled).ToArray();
    }

    [Fact]
    public void ControllerCyclesTheFourLayoutsWithTheirImagesAndKeepsTheChoice()
    {
        Do("click No", "click Config", "click Controller", "frames 1");
        // Skip(1) drops the first button; with prefs cleared the layout button starts on MODE2
        // with the mode2 images.
        Assert.Equal(new[] { "MODE2 : USA standard" }, Shown("Button").Skip(1));
        Assert.Equal(new[] { "mode2L", "mode2R" }, ShownModes());
        Do("click MODE2 : USA standard", "frames 1");
        Assert.Equal("MODE3 : Other", Shown("Button").Last());
        Assert.Equal(new[] { "mode3L", "mode3R" }, ShownModes());
        // Clicking MODE3 then MODE4 wraps past the fourth layout to MODE1, which is saved as
        // ControllerMode 0.
        Do("click MODE3 : Other", "click MODE4 : Other", "frames 1");
        Assert.Equal(new[] { "mode1L", "mode1R" }, ShownModes());
        Assert.Equal(0, PlayerPrefs.GetInt("ControllerMode"));
        Do("click Back", "frames 1");
        Assert.Equal("Config", Application.loadedLevelName);
    }

    [Fact]
    public void IndicatorsOfferOwnedGaugesOnlyAndKeepEachChoice()
    {
        Do("click No", "click Config", "click Indicators", "frames 1");
        Assert.Equal(new[] { "ALTIMETER", "AIRSPEEDO METER", "DIRECTIONAL GYRO", "DISTANCE METER", "UNIT" }, Shown("Label"));
        // With three cells per row, Skip(9).Take(3) reads the fourth, distance meter row, whose
        // Digital cell is blank while unbought.
        Assert.Equal(new[] { "not show", "Analog", " " }, Engine.Drawn.Where(d => d.Kind == "Cell").Skip(9).Take(3).Select(d => d.Text));
        // Cells are clicked by text plus row number and Meter by text alone; Digital saves 2,
        // Analog 1 and Meter 1, each at once.
        Do("click Digital 1", "click Analog 2", "click Digital 3", "click Analog 4", "click Meter", "frames 1");
        Assert.Equal(new[] { "Digital", "Analog", "Digital", "Analog", "Meter" }, Engine.Drawn.Where(d => d.Selected).Select(d => d.Text));
        Assert.Equal(new[] { 2, 1, 2, 1, 1 }, new[] { "isAltimeter", "isSpeedometer", "isDG", "isDistancemeter", "isUnit" }.Select(k => PlayerPrefs.GetInt(k)));
        // Reopening Indicators redraws from the saved prefs, so the changed first row and unit sit
        // beside the untouched rows.
        Do("click not show 1", "click Feet", "click Back", "click Indicators", "frames 1");
        Assert.Equal(new[] { "not show", "Analog", "Digital", "Analog", "Feet" }, Engine.Drawn.Where(d => d.Selected).Select(d => d.Text));
    }

    [Fact]
    public void TheDigitalDistanceMeterIsOfferedOnceBought()
    {
        // Once distancemeter_digital is bought, row four offers Digital, and choosing it saves 2.
        Purchaser.TestBought.Add("distancemeter_digital");
        Do("click No", "click Config", "click Indicators", "click Digital 4", "frames 1");
        Assert.Equal(2, PlayerPrefs.GetInt("isDistancemeter"));
    }
}

public class ShopTests : Play
{
    [Fact]
    public void ListsThePaidItemsAndTheStoreSellsNothing()
    {
        Do("click No", "click Shop", "frames 1");
        // Three paid items, each drawn as an icon, a name and description label pair, and a price
        // button after the first button.
        Assert.Equal(new[] { "ItemIcon11", "ItemIcon3", "ItemIcon1" }, Shown("DrawTexture"));
        Assert.Equal(new[] { "Digital distance meter", "Shows the distance from the start in numbers.", "Aerobat", "A light aerobatic plane that rolls quickly.", "Seaside Field", "A sunny field by the sea with a steady breeze." }, Shown("Label"));
        Assert.Equal(new[] { "$0.99", "$0.99", "$0.99" }, Shown("Button").Skip(1));
        // Identical price buttons carry a position suffix; the second buys airplane_aerobat, which
        // the test store refuses.
        Assert.Contains("purchase of airplane_aerobat refused", Logged("click $0.99 2"));
        ControlItem items = Find<ControlItem>("GameManager");
        // The restore finds nothing, so the next frame still lists three items and CheckItem(3)
        // stays false.
        Assert.Contains("restore found no purchases", Logged(() => items.RefreshItemList()));
        Do("frames 1");
        Assert.Equal(3, Shown("DrawTexture").Count);
        Assert.False(items.CheckItem(3));
    }
}

public class LensFlareCheckTests : Play
{
    [Fact]
    public void DraggingTurnsTheCameraAndTheFlareFollowsThePointer()
    {
        // Loads the lens flare scene directly instead of Initialize.
        Restart("LensFlareCheck");
        Transform cam = Camera.main.transform;
        Transform flare = GameObject.Find("LensFlare").transform;
        Do("mouse 640 360");
        // Pressing at 640,360 logs a vector of 0,0,30 from the camera, and the flare sits 1000
        // units along its forward.
        Assert.Contains("Lens Flare Vector from camera position : 0, 0, 30", Logged("mouse 640 360 down"));
        Assert.True(Vector3.Distance(cam.forward * 1000, flare.position) < 0.01f);
        // Dragging 10 pixels right turns the yaw to 20 degrees, two degrees per pixel.
        Do("mouse 650 360");
        Assert.Equal(20f, cam.localEulerAngles.y, 3);
        // Dragging 100 pixels down leaves the pitch at 270 degrees, the angle localEulerAngles
        // reports for -90.
        Do("mouse 650 460");
        Assert.Equal(270f, cam.localEulerAngles.x, 0);
        // After release the camera stops turning, but the flare still sits 1000 units along the
        // normalized world point under the pointer at depth 30.
        Do("mouse 650 460 up", "mouse 900 100");
        Assert.Equal(270f, cam.localEulerAngles.x, 0);
        Vector3 pointer = Camera.main.ScreenToWorldPoint(new Vector3(900, 100, 30));
        Assert.True(Vector3.Distance(pointer.normalized * 1000, flare.position) < 0.01f);
    }
}
