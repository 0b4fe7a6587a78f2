/*
 * Game-over board: Enable shows it and gates the continue button on the player's gold, Disable
 * plays the closing animation, and UnView hides it and lifts the popup background block. Continue
 * closes the board and restarts through the game manager. Main menu updates rankings, hides the
 * finish capture and plays presents.
 */
using UnityEngine;

public class PopupGameOver : MonoBehaviour {

	
	//==================================================

	[SerializeField]
	private GameObject m_myObj;

	[SerializeField]
	private Animation m_ani;

	[SerializeField]
	private UILabel m_continuePay;

	[SerializeField]
	private UIButton m_continueBtn;

	[SerializeField]
	private Collider m_continueCollider;

    [SerializeField]
    private PresentMgr m_presentMgr;
	//==================================================

	public void Enable()
	{
        m_ani.Play( "boardAnimation" );

		m_myObj.SetActive( true );

		UpdateContinuePay();
	}

	public void Disable()
	{
		m_ani.Play( "boardEnd" );
	}

	public void View()
	{

	}

	public void UnView()
	{
		m_myObj.SetActive( false );

		UIManager.Instance.m_PopupMgr.DisableBlockBack();
    }

	private void UpdateContinuePay()
	{
		int pay = PlayInfo.m_continueGold;

		m_continuePay.text = pay.ToString();

		// Equal gold is enough; turning off the collider, not just the button state, is what stops
		// taps.
		if( UserInfo.Gold >= PlayInfo.m_continueGold ){

			m_continueBtn.state = UIButtonColor.State.Normal;

			m_continueCollider.enabled = true;
		}
		else{

			m_continueBtn.state = UIButtonColor.State.Disabled;

			m_continueCollider.enabled = false;
		}
	}

	public void ClickContinue()
    {
		Disable();

		GameManager.Instance.ContinueNewStart();
    }
    
    public void ClickMainMenu()
    {
		RankTable.RankUpdate();

		UIManager.Instance.m_finishTexture.Disable();
		
		m_myObj.SetActive( false );

        m_presentMgr.PlayPresent();
	}
}
