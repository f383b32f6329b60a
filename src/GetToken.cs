/*
 * Shows the current customer and lays out the activity icons that the gameplay singleton flags as
 * requested. Each set flag takes the next free slot in positions and unlocks its matching token
 * button. Each button press ticks its activity. Once the number of presses reaches the singleton's
 * activities total, the token slip appears and PrintToken fills its image, then shows a random
 * number and enables the slip. Pressing the slip slides it away and, two seconds later, hides the
 * customer, reports the collected token and pops this menu.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GetToken : BaseMenu
{
    /// <summary>
    /// tickArry, activities and tokenButtons share the same activity index, 0 to 5.
    /// </summary>
    public GameObject[] tickArry, customers, activities;
    public Transform[] positions;
    public GameObject tokenSlip;
    public Button[] tokenButtons;
    public Text tokenText;
    public Image token;
    /// <summary>
    /// counter counts pressed buttons; count is the next free slot index into positions.
    /// </summary>
    public int counter, count;

    void Start()
    {
        tokenText.text = string.Empty;
        counter = 0;
        count = 0;
        customers[Gameplay.Instance.customerCounter].SetActive(true);
        Idle();
        // Slots fill in flag order, so if only collectCard and chequeCash are set they land in
        // positions[0] and positions[1].
        if (Gameplay.Instance.openAccount)
        {
            activities[0].SetActive(true);
            activities[0].transform.localPosition = positions[count].localPosition;
            count += 1;
            tokenButtons[0].interactable = true;
        }
        if (Gameplay.Instance.collectCard)
        {
            activities[1].SetActive(true);
            activities[1].transform.localPosition = positions[count].localPosition;
            count += 1;
            tokenButtons[1].interactable = true;
        }
        if (Gameplay.Instance.cashDeposit)
        {
            activities[2].SetActive(true);
            activities[2].transform.localPosition = positions[count].localPosition;
            count += 1;
            tokenButtons[2].interactable = true;
        }
        if (Gameplay.Instance.chequeCash)
        {
            activities[3].SetActive(true);
            activities[3].transform.localPosition = positions[count].localPosition;
            count += 1;
            tokenButtons[3].interactable = true;
        }
        if (Gameplay.Instance.balanceInquiry)
        {
            activities[4].SetActive(true);
            activities[4].transform.localPosition = positions[count].localPosition;
            count += 1;
            tokenButtons[4].interactable = true;
        }
        if (Gameplay.Instance.utilityBills)
        {
            activities[5].SetActive(true);
            activities[5].transform.localPosition = positions[count].localPosition;
            count += 1;
            tokenButtons[5].interactable = true;
        }
        gameObject.transform.localPosition = new Vector3(0, 0, -1250);
    }

    void Idle()
    {
        customers[Gameplay.Instance.customerCounter].GetComponent<Animator>().SetBool("isIdle", true);
    }

    public void PressTokenBtnCallBack(int token)
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.activityCheck);
        // Disabling the pressed button keeps one activity from being counted twice.
        tokenButtons[token].interactable = false;
        tickArry[token].SetActive(true);
        counter++;
        if (counter >= Gameplay.Instance.activities)
        {
            tokenSlip.SetActive(true);
            StartCoroutine("PrintToken");
        }
    }

    IEnumerator PrintToken()
    {
        yield return new WaitForSeconds(1f);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.printReceipt);

        while (true)
        {
            // Each 0.0625 second step adds 0.05, so an empty image fills in 20 steps, about 1.25
            // seconds.
            yield return new WaitForSeconds(0.0625f);
            token.fillAmount += 0.05f;

            if (token.fillAmount >= 1)
            {
                // With int arguments Random.Range excludes the upper bound, giving 0 to 98.
                tokenText.text = UnityEngine.Random.Range(0, 99).ToString();
                tokenSlip.GetComponent<Button>().interactable = true;
                StopCoroutine("PrintToken");
            }
        }
    }

    public void slipMove()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.cashDragTwo);
        // Disabling the slip button stops repeat presses from scheduling the switch again.
        tokenSlip.GetComponent<Button>().interactable = false;
        tokenSlip.GetComponent<TransitionMove>().playForward();
        // The two second delay leaves time for the slip's move transition before the menu closes.
        Invoke("SwitchGamePlayScene", 2f);
    }

    void SwitchGamePlayScene()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.activity);
        customers[Gameplay.Instance.customerCounter].SetActive(false);
        Gameplay.Instance.CollectedToken();
        MenuManager.Instance.PopMenu();
    }
}
