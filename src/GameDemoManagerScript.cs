/*
 * Runs a timed, scripted tutorial for the demo scene. One coroutine, started from Start, steps
 * through captions shown in a shared dialog box while it switches on player input and reveals each
 * on-screen control in turn. Each control appears together with its arrow pointer, and the arrow
 * is hidden again a few seconds later while the control stays active. The dialog is driven only
 * through the Animator integer "check" (1 to open, 2 to close). The sequence ends by loading the
 * scene at build index 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GameDemoManagerScript : MonoBehaviour {

    /// <summary>
    /// Its vp_FPInput component is enabled partway through the tutorial, so player input stays as
    /// the scene sets it until then.
    /// </summary>
    public GameObject Player;
    public GameObject Joystick;
    public GameObject ShootButton;
    public GameObject reloadButton;
    public GameObject chanageButton;
    public GameObject purchaseButton;

    /// <summary>
    /// Each pointer is paired with one of the controls above. It is shown along with its control
    /// and hidden again a few seconds later.
    /// </summary>
    public GameObject arrowJoystick;
    public GameObject arrowShootButton;
    public GameObject arrowreloadButton;
    public GameObject arrowchanageButton;
    public GameObject arrowpurchaseButton;

    /// <summary>
    /// Needs an Animator with an integer parameter "check" and a child named "Text" that carries a
    /// UI Text, because both are looked up on every open or close.
    /// </summary>
    public GameObject Dialog;

    public GameObject TouchPanel;

    void Start () {
        // The coroutine is started by its name, so StopCoroutine("WelcomeMessage") can halt the
        // tutorial.
        StartCoroutine("WelcomeMessage");
    }

    private IEnumerator WelcomeMessage()
    {
        yield return new WaitForSeconds(1.2f);
        DialogBoxOpen("Learning is the eye of the mind");
        yield return new WaitForSeconds(2.5f);
        DialogBoxClose();
        yield return new WaitForSeconds(1.0f);
        DialogBoxOpen("Ever Wanted to play a VR game Without VR");
        yield return new WaitForSeconds(2.5f);
        DialogBoxClose();
        yield return new WaitForSeconds(2.0f);
        Player.GetComponent<vp_FPInput>().enabled = true;
        DialogBoxOpen("Move Your Phone UP, DOWN, LEFT and Right");
        // Together, these two waits keep the tilt prompt on screen for six seconds before it
        // closes.
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(5f);
        DialogBoxClose();
        yield return new WaitForSeconds(1f);
        TouchPanel.SetActive(true);
        DialogBoxOpen("You Can Also Touch screen for LAZY controlls");
        yield return new WaitForSeconds(2.0f);
        DialogBoxClose();
        yield return new WaitForSeconds(3.0f);
        DialogBoxOpen("Use joystick to move in game");
        Joystick.SetActive(true);
        arrowJoystick.SetActive(true);
        yield return new WaitForSeconds(2f);
        DialogBoxClose();
        yield return new WaitForSeconds(2f);
        arrowJoystick.SetActive(false); 

      
        yield return new WaitForSeconds(6f);
        DialogBoxOpen("Shoot the Zombies");
        yield return new WaitForSeconds(1f);
        ShootButton.SetActive(true);
        arrowShootButton.SetActive(true);
        yield return new WaitForSeconds(1.3f);
        DialogBoxClose();
        yield return new WaitForSeconds(2f);
        arrowShootButton.SetActive(false);

        yield return new WaitForSeconds(5f);
        DialogBoxOpen("To get more AMMO Tap the AMMO Counter");
        purchaseButton.SetActive(true);
        arrowpurchaseButton.SetActive(true);
        yield return new WaitForSeconds(1f);
        DialogBoxClose();
        yield return new WaitForSeconds(4f);
        arrowpurchaseButton.SetActive(false);

        yield return new WaitForSeconds(4f);
        DialogBoxOpen("Switch Weapon");
        chanageButton.SetActive(true);
        arrowchanageButton.SetActive(true);
        yield return new WaitForSeconds(1.2f);
        DialogBoxClose();
        yield return new WaitForSeconds(2f);
        arrowchanageButton.SetActive(false);

        yield return new WaitForSeconds(6f);
        DialogBoxOpen("Reload weapon");
        reloadButton.SetActive(true);
        arrowreloadButton.SetActive(true);
        yield return new WaitForSeconds(1f);
        DialogBoxClose();
        yield return new WaitForSeconds(2f);
        arrowreloadButton.SetActive(false);

        yield return new WaitForSeconds(5f);
        DialogBoxOpen("Best Of Luck");
        yield return new WaitForSeconds(1.2f);
        DialogBoxClose();
        yield return new WaitForSeconds(1.2f);
        // This replaces the current scene with the scene at build index 0, and the coroutine ends
        // with this object.
        Application.LoadLevel(0);
    }

    private void DialogBoxOpen(string message)
    {
        // The caption is set before the open state, so the box never animates in while still
        // showing the previous message.
        Dialog.transform.Find("Text").GetComponent<Text>().text = message;
        Dialog.GetComponent<Animator>().SetInteger("check", 1);
    }

    private void DialogBoxClose()
    {
        // Only the animation state changes here. The old caption stays in the Text until the next
        // open overwrites it.
        Dialog.GetComponent<Animator>().SetInteger("check", 2);
    }
}
