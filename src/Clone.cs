/*
 * Copies this button under its parent and animates the copy only when value fits the bill or
 * customer cash, else plays a wrong-input sound; two other methods pass value to BankCounter.
 */
using UnityEngine;
using UnityEngine.UI;

public class Clone : MonoBehaviour 
{
	private GameObject clone;
	public int value;
	public void CloneAndMove()
	{
		clone = Instantiate(gameObject, transform.parent);
		// Disables the copy's button, so the moving copy cannot be clicked.
		clone.GetComponent<Button>().enabled = false;
	    clone.GetComponent<TransitionMove>().playForward();
	}

    public void ToRegister()
    {
        // Equal values pass, so a value of 50 against a bill of 50 clones.
        if (value <= BankCounter.Instance.bill)
            CloneAndMove();

        else
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.wrongInput);
    }
    
    public void ToCustomer()
    {
        if (value <= BankCounter.Instance.customerCash)
            CloneAndMove();

        else
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.wrongInput);
    }
    
    public void CashUpdate()
    {
        BankCounter.Instance.UpdateRemainingCash(value);
    }
    
    public void DepositUpdate()
    {
        BankCounter.Instance.UpdateRemainingDeposit(value);
	}
}
