/*
 * Copies this TextMesh's text and font size down to child TextMeshes and their own TextMesh
 * children. It runs on start, every frame while autoSync is on, on demand via SyncText, and when
 * the object is selected in the editor.
 */
using UnityEngine;

public class TextMeshPropagateText : MonoBehaviour {
	TextMesh qacTextMesh;

	public bool autoSync = true;

	void Start () 
	{
		qacTextMesh = GetComponent<TextMesh>();
		SyncText(qacTextMesh);
	}

	void OnDrawGizmosSelected()
	{
		SyncText(qacTextMesh);
	}
	
	void Update () 
	{
		if(autoSync)
			SyncText();
	}

	public void SyncText()
	{
		SyncText(qacTextMesh);
	}

	void SyncText(TextMesh parentText)
	{
		if(parentText != null)
		{
			// A child without a TextMesh is skipped, along with everything below it.
			foreach(Transform t in parentText.transform)
			{
				TextMesh childText = t.GetComponent<TextMesh>();

				if(childText != null)
				{
					childText.text = parentText.text;
					childText.fontSize = parentText.fontSize;
					SyncText(childText);
				}
			}
		}
	}
}
