/*
 * Checks start-up and saved choices: Initialize loads the data tables, hands over to Mainmenu with
 * the same GameManager object, and the manager reads five PlayerPrefs values back, using 0 when
 * one is out of range.
 */
using UnityEngine;
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void InitializeLoadsTheTablesAndOpensTheMainMenuWithTheManagerKept()
    {
        // Captured before the scene change so Assert.Same can show the manager was carried into
        // Mainmenu, not recreated.
        GameObject manager = GameObject.Find("GameManager");
        Do("frames 2");
        Assert.Equal("Mainmenu", Application.loadedLevelName);
        Assert.Equal(12, GlobalVar.DB_Items.Count);
        // Rows are indexed by position and columns by each table's field enum.
        Assert.Equal("airplane_aerobat", GlobalVar.DB_Items[3][(int)GlobalVar.F_Items.ProductID]);
        Assert.Equal("Airfield1", GlobalVar.DB_Airfields[1][(int)GlobalVar.F_Airfields.SceneFile]);
        Assert.Equal("Aerobat", GlobalVar.DB_Airplanes[1][(int)GlobalVar.F_Airplanes.Name]);
        Assert.Equal("11", GlobalVar.DB_Indicators[7][(int)GlobalVar.F_Indicators.ItemID]);
        Assert.Same(manager, GameObject.Find("GameManager"));
        Assert.NotNull(GameObject.Find("GlobalVariables"));
        Assert.Contains("Yes", Shown("Button"));
    }
}

public class SavedChoiceTests : Play
{
    [Fact]
    public void TheManagerRestoresSavedChoicesAndFallsBackToZeroOutOfRange()
    {
        // In-range values, each read back unchanged after a restart that keeps the prefs.
        PlayerPrefs.SetInt("AirfieldIndex", 1);
        PlayerPrefs.SetInt("AirplaneIndex", 1);
        PlayerPrefs.SetInt("ControllerMode", 3);
        PlayerPrefs.SetInt("MainCameraID", 2);
        PlayerPrefs.SetInt("SubwinCameraID", 4);
        Restart("Initialize");
        Assert.Equal(new[] { 1, 1, 3, 2, 4 }, new[] { Manager.GetAirfieldIndex(), Manager.GetAirplaneIndex(), Manager.GetControllerMode(), Manager.GetMainCamera(), Manager.GetSubwinCamera() });

        // Each value is past its range or negative and falls back to 0, for example field 2 of two
        // or controller mode 4 of 0 to 3.
        PlayerPrefs.SetInt("AirfieldIndex", 2);
        PlayerPrefs.SetInt("AirplaneIndex", -1);
        PlayerPrefs.SetInt("ControllerMode", 4);
        PlayerPrefs.SetInt("MainCameraID", 4);
        PlayerPrefs.SetInt("SubwinCameraID", 5);
        Restart("Initialize");
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }, new[] { Manager.GetAirfieldIndex(), Manager.GetAirplaneIndex(), Manager.GetControllerMode(), Manager.GetMainCamera(), Manager.GetSubwinCamera() });
    }
}
