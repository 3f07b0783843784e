/*
 * Keeps at most one live instance each of the main menu, mission selection and start game screens,
 * built from the prefab fields. Each Show method closes any current instance, instantiates the
 * prefab, parents it at this layer's origin and then calls Init. Each Close destroys the object
 * and clears the reference, and the forwarding methods do nothing while their screen is closed.
 */
using UnityEngine;

public class MenuLayer : MonoBehaviour
{
    public MainMenuGUI p_MainMenuGUI;
    public SelectMissionGUI p_SelectMissionGUI;
    public StartGameGUI p_StartGameGUI;

    private MainMenuGUI mainMenuGUI;
    private SelectMissionGUI selectMissionGUI;
    private StartGameGUI startGameGUI;

    public MenuLayer()
        : base()
    {

    }

    /// <summary>
    /// Init runs after parenting, so the menu's PositionThis sets positions inside this layer.
    /// </summary>
    public void ShowMainMenuGUI()
    {
        CloseMainMenuGUI();

        mainMenuGUI = Instantiate(p_MainMenuGUI) as MainMenuGUI;
        mainMenuGUI.transform.parent = transform;
        mainMenuGUI.transform.localPosition = new Vector3(0, 0, 0);
        mainMenuGUI.Init();
    }

    public void EnableMainMenu(bool enable)
    {
        if (mainMenuGUI != null)
            mainMenuGUI.gameObject.SetActive(enable);
    }

    public void CloseMainMenuGUI()
    {
        if (mainMenuGUI != null)
            Destroy(mainMenuGUI.gameObject);
        // The reference is cleared at once even though Unity destroys at the end of the frame, so
        // EnableMainMenu and a second Close ignore the dying menu.
        mainMenuGUI = null;
    }

    public void ShowSelectMissionGUI()
    {
        CloseSelectMissionGUI();

        selectMissionGUI = Instantiate(p_SelectMissionGUI) as SelectMissionGUI;
        selectMissionGUI.transform.parent = transform;
        selectMissionGUI.transform.localPosition = new Vector3(0, 0, 0);
        selectMissionGUI.Init();
    }

    public void SelectMissionGUI_RefreshBuyButton()
    {
        if (selectMissionGUI != null)
            selectMissionGUI.RefreshBuyButton();
    }

    public void SelectMissionGUI_SetSelectedMission(SelectMissionItemGUI smig)
    {
        if (selectMissionGUI != null)
            selectMissionGUI.SetSelectedMissionItemGUI(smig);
    }

    public void CloseSelectMissionGUI()
    {
        if (selectMissionGUI != null)
            Destroy(selectMissionGUI.gameObject);
        selectMissionGUI = null;
    }

    public void ShowStartGameGUI()
    {
        CloseStartGameGUI();

        startGameGUI = Instantiate(p_StartGameGUI) as StartGameGUI;
        startGameGUI.transform.parent = transform;
        startGameGUI.transform.localPosition = new Vector3(0, 0, 0);
        startGameGUI.Init();
    }

    public void StartGameGUI_Refresh()
    {
        if (startGameGUI != null)
            startGameGUI.Refresh();
    }

    public void CloseStartGameGUI()
    {
        if (startGameGUI != null)
            Destroy(startGameGUI.gameObject);
        startGameGUI = null;
    }
}
