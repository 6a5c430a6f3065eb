using UnityEngine;
using System.Collections;

/// <summary>
/// Control tutorial that cycles hints and the left, right and brake zones every timeStep seconds
/// for as long as it is active.
/// </summary>
public class GUI_Help : GUI_Base
{
	/// <summary>
	/// Event apellé si l'utilisateur clique sur le boutton fermer.
	/// </summary>
	public event ButtonHandler evtBtnBackClicked;

	public GameObject leftZone;
	public GameObject rightZone;
	public GameObject brakeZone;
	public GameObject[] texts;
	public float timeStep = 3f;

	#region Public Methods

	/// <summary>
	/// Appeler quand le joueur appuie sur le boutton fermer.
	/// </summary>
	public void BtnBackClicked()
	{
		EventGA( "ButtonBack" );
		if( evtBtnBackClicked != null )
		{
			evtBtnBackClicked( this );
		}
	}

	#endregion

	#region Monobehaviour Methods

	private void Update()
	{
		// detect Android Back Key
		if (!bBlockedButton && Input.GetKeyDown(KeyCode.Escape))
		{
			BtnBackClicked();
		}
	}

	private void OnEnable() {
		// texts needs at least 4 entries, because Step uses indices 0 to 3.
		texts[0].SetActive(true);

		for (int i = 1; i < texts.Length; i++) {
			texts[i].SetActive( false );
		}
		leftZone.SetActive(false);
		rightZone.SetActive(false);
		brakeZone.SetActive(false);
		StartCoroutine( "Step" );
	}
	/// <summary>
	/// One cycle is four steps of timeStep each (12 s with the default of 3), and the cycle then
	/// starts itself again.
	/// </summary>
	IEnumerator Step() {
		int n = 0;
		texts[0].SetActive(true);
		yield return new WaitForSeconds(timeStep);
		n++;
		texts[n-1].SetActive(false);
		texts[n].SetActive(true);
		leftZone.SetActive(true);
		yield return new WaitForSeconds(timeStep);
		n++;
		texts[n-1].SetActive(false);
		texts[n].SetActive(true);
		leftZone.SetActive(false);
		rightZone.SetActive(true);
		yield return new WaitForSeconds(timeStep);
		n++;
		texts[n-1].SetActive(false);
		texts[n].SetActive(true);
		rightZone.SetActive(false);
		brakeZone.SetActive(true);
		yield return new WaitForSeconds(timeStep);
		brakeZone.SetActive(false);
		texts[n].SetActive(false);
		// Each new cycle is started by name, so OnDisable can stop it.
		StartCoroutine( "Step" );
	}
	private void OnDisable() {
		// Stops the cycle also when only this component is disabled; OnEnable starts it again.
		StopCoroutine( "Step" );
	}
	#endregion
	
	#region Inherited Methods
	
	/// <summary>
	/// Méthode appellé quand l'écran est affiché.
	/// Pour track les events si ont en a besoin.
	/// </summary>
	protected override void GuiShown()
	{
		base.GuiShown();
		EventGA( "GUIShown" );
	}
	#endregion
}
