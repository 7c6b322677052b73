/*
 * Confirm quits the application through AndroidManager, and cancel only hides this dialog.
 */
using UnityEngine;

public class ExitCtrl : MonoBehaviour
{
    public void OnConfirmBtnClick()
    {
        AndroidManager.ApplicationExit();
    }

    public void OnCancelBtnClick()
    {
        this.gameObject.SetActive(false);
    }
}
