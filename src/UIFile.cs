/*
 * Fills a profile panel from a Girl. Open switches the overlay panel manager to index 6 and copies
 * her localized texts, plain details, status flags and numeric grades into the fields. Close
 * returns the overlay manager to index 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFile : MonoBehaviour
{
	public Text characterName;
	public Text job;
	public Text description;
	public Text age;
	public Text birthday;
	public Text measurement;
	public Text height;
	public Text weight;
	public Text bloodType;
	public Toggle single;
	public Toggle married;
	public Toggle divorced;
	public Toggle criminal;
	public Toggle surgery;
	public Toggle allergy;
	public Toggle pregnent;
	public Toggle smoking;

	public Text marksmanship;
	public Text awareness;
	public Text health;
	public Text medical;

	public Text pistol;
	public Text smg;
	public Text shotgun;
	public Text rifle;
	public Text sniper;
	public Text machinegun;
	public Text grenade;
	public Text melee;

	public Text level;
	public Text exp;
	public RawImage profile;

	public Text txtNationality;
	public RawImage flag;

	void Start ()
	{
	}

	public void Open (Girl selectedGirl)
	{
		Global.code.overlayPanelManager.PanelAnim (6);

		// Localized strings are arrays indexed by the current uiSettings.language, so each such
		// array needs an entry at that index.
		characterName.text = selectedGirl.characterName [Global.code.uiSettings.language];
		description.text = selectedGirl.description [Global.code.uiSettings.language];
		// Age is numeric and converted with ToString. Birthday, height, weight, measurement and
		// blood type are copied as the strings the Girl stores.
		age.text = selectedGirl.age.ToString ();

		job.text = selectedGirl.job [Global.code.uiSettings.language];

		flag.texture = selectedGirl.flag;

		profile.texture = selectedGirl.dialogIcon;

		birthday.text = selectedGirl.birthday;
		height.text = selectedGirl.height;
		weight.text = selectedGirl.weight;
		measurement.text = selectedGirl.measurement;
		bloodType.text = selectedGirl.bloodType;

		// The toggles only mirror the Girl's flags; this method reads them and writes nothing
		// back.
		single.isOn = selectedGirl.single;
		married.isOn = selectedGirl.married;
		divorced.isOn = selectedGirl.divorced;
		criminal.isOn = selectedGirl.criminal;
		surgery.isOn = selectedGirl.surgery;
		allergy.isOn = selectedGirl.allergy;
		pregnent.isOn = selectedGirl.pregnent;
		smoking.isOn = selectedGirl.smoking;

		// Grades and proficiencies are converted with ToString, so they show the plain form of
		// whatever numeric type the Girl stores.
		marksmanship.text = selectedGirl.marksmanshipGrade.ToString ();
		awareness.text = selectedGirl.awarenessGrade.ToString ();
		health.text = selectedGirl.healthGrade.ToString ();
		medical.text = selectedGirl.medicalGrade.ToString ();

		pistol.text = selectedGirl.proficiencyPistol.ToString ();
		smg.text = selectedGirl.proficiencySmg.ToString ();
		shotgun.text = selectedGirl.proficiencyShotgun.ToString ();
		rifle.text = selectedGirl.proficiencyRifle.ToString ();
		sniper.text = selectedGirl.proficiencySniper.ToString ();
		machinegun.text = selectedGirl.proficiencyMachinegun.ToString ();
		grenade.text = selectedGirl.proficiencyGrenade.ToString ();
		melee.text = selectedGirl.proficiencyMelee.ToString ();
	}

	public void Close ()
	{
		Global.code.overlayPanelManager.PanelAnim (0);
	}
}
