// Build scenes 0 (MENUScene) and 2 (FieldGuideScene).
using UnityEngine;
using UnityEngine.UI;

public static class MenuScenes
{
    /// <summary>
    /// The main menu. LevelManager adds a random level from build index 5 behind it, whose spawn
    /// points SpawnRandomPlayers fills with bees.
    /// </summary>
    internal static void BuildMenu()
    {
        SharedObjects.Build(true, true);
        SharedObjects.MainCamera();
        SharedObjects.MenuMusic();
        GameScenes.New("SpawnRandomPlayers").AddComponent<SpawnRandomPlayers>().playerManager = SharedObjects.playerManager;

        // Play opens the level select (CanvasLevelSelect.UIBringMenuOnScreen true), Field Guide calls
        // CanvasLevelSelect.GoToFieldGuide.
        GameObject menu = GameScenes.UiCanvas("CanvasMainMenu", true).gameObject;
        GameObject logo = GameScenes.New("Logo", menu);
        LanguageImageController logoLanguage = logo.AddComponent<LanguageImageController>();
        logoLanguage.targetImage = logo.AddComponent<Image>();
        logoLanguage.languageSprites = new[] { GameScenes.Blank("Logo_EN"), GameScenes.Blank("Logo_FR") };
        GameScenes.UiButton("Button_Play", menu, "play");
        GameScenes.UiButton("Button_LevelSelect", menu, "levelSelect");
        GameScenes.UiButton("Button_FieldGuide", menu, "fieldGuide");
        GameScenes.UiButton("Button_Settings", menu, "settings");

        // Its buttons call ChooseLanguage 0 (English) or 1 (French).
        GameObject chooseLanguage = GameScenes.UiCanvas("ChooseLanguageScreen", true).gameObject;
        chooseLanguage.AddComponent<UIChooseLanguageScreen>();
        GameScenes.Label("Title", chooseLanguage, "chooseLanguage");
        GameScenes.UiButton("Button_English", chooseLanguage, null, "English");
        GameScenes.UiButton("Button_French", chooseLanguage, null, "Français");
    }

    /// <summary>
    /// The field guide: its back button calls CanvasLevelSelect.GoToMainMenu.
    /// </summary>
    internal static void BuildFieldGuide()
    {
        SharedObjects.Build(false);
        SharedObjects.MainCamera();
        SharedObjects.MenuMusic();

        GameObject guide = GameScenes.UiCanvas("CanvasFieldGuide", true).gameObject;
        GameScenes.Label("Title", guide, "fieldGuide");
        GameScenes.UiButton("Button_Back", guide, "mainMenu");
    }
}
