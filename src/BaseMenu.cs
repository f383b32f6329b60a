/*
 * Base Unity component for menus, carrying a game state, popup flag and buttons menu; Back pops
 * the top menu through MenuManager, while the other handlers are empty.
 */
using UnityEngine;

public class BaseMenu : MonoBehaviour
{
    public GameManager.GameState state;
    public bool isPopup;
    public BaseButtonsMenu baseButtonsMenu;

    public virtual void BackBtnPressed()
    {
        MenuManager.Instance.PopMenu();
    }

    /// <summary>
    /// Does nothing unless a subclass overrides it.
    /// </summary>
    public virtual void NextButtonPressed()
    {

    }
    #region MenuEvents
    public void MenuWillAppear()
    {

    }
    
    public void MenuDidAppear()
    {

    }
    
    public void MenuWillDisappear()
    {

    }
    
    public void MenuDidDisappear()
    {
    }
    #endregion
}
