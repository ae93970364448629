/*
 * Replays a stored search when clicked: the raw search text goes into the database's text field,
 * and the database's button handler runs with environment audio switched off.
 */
using System;
using UnityEngine;

[Serializable]
public class HistoryItem : MonoBehaviour
{
	public GameObject masterDatabaseObject;
	public string rawSearch;

	public void Start()
	{
	}

	public void Update()
	{
	}

	public void ClickHistoryItem()
	{
		NewUIDatabase database = (NewUIDatabase)masterDatabaseObject.GetComponent(typeof(NewUIDatabase));
		((InputValidate)database.myTextField.GetComponent(typeof(InputValidate))).envAudio.turnOffAudio = true;
		database.myTextField.text = this.rawSearch;
		database.MyButtonPressed();
		((InputValidate)database.myTextField.GetComponent(typeof(InputValidate))).envAudio.turnOffAudio = false;
		// Afterwards, hides the object three parents above this item.
		this.gameObject.transform.parent.parent.parent.gameObject.SetActive(false);
	}

	public void Main()
	{
	}
}
