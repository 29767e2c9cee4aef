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
		// Also runs in the editor; the null check in SyncText makes it a no-op until Start has
		// run.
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

	/// <summary>
	/// Copies text and font size to each direct child TextMesh, then recurses so every nested level
	/// matches its parent.
	/// </summary>
	void SyncText(TextMesh scd)
	{
		if(scd != null)
		{
			foreach(Transform t in scd.transform)
			{
				TextMesh qscd = t.GetComponent<TextMesh>();

				if(qscd != null)
				{
					qscd.text = scd.text;
					qscd.fontSize = scd.fontSize;
					SyncText(qscd);
				}
			}
		}
	}
}
