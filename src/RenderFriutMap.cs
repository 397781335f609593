/*
 * Builds a level table from a text map: each line yields a numbered label and five images whose
 * sprites and scales come from prefabs loaded from Resources. Start parses the map and caches
 * sprites before instantiating; Update scrolls the panel with the mouse wheel.
 */
using UnityEngine;

public class RenderFriutMap : MonoBehaviour {

	[Header("карта уровней")]
	public TextAsset levelsMap;

	public Transform PanelSlider;
	public Transform PanelText;
	public Transform PanelFructs;

	public Transform ImageFructsPref;

	public Transform Textmap;

	void Start () {

		int[,] map;

		string mapText = levelsMap.text;

		// Lines are split on CRLF only, so a file with bare LF endings parses as one line.
		string[] DataLevelsMas = mapText.Split(new[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);

		// Row 0 stays unused so rows match the 1-based level numbers; unset columns stay 0.
		map = new int[DataLevelsMas.Length + 1, 5];

		for (int i= 0; i < DataLevelsMas.Length; i++) {

						string[] DataLevelsMasThis = DataLevelsMas [i].Split (new[] {"-"}, System.StringSplitOptions.None);

			// Fields 4 to 8 hold element indices; a line "a-b-c-d-3-1" gives 3, 1, 0, 0, 0.
			map[i+1, 0] = int.Parse(DataLevelsMasThis[4]);

			map[i+1, 1] = int.Parse(DataLevelsMasThis[5]);

			if(DataLevelsMasThis.Length > 6) map[i+1, 2] = int.Parse(DataLevelsMasThis[6]);

			if(DataLevelsMasThis.Length > 7) map[i+1, 3] = int.Parse(DataLevelsMasThis[7]);

			if(DataLevelsMasThis.Length > 8) map[i+1, 4] = int.Parse(DataLevelsMasThis[8]);

				}

		// Slot 0 stays with no sprite and zero scale, so a 0 entry in the map gives an image with
		// no sprite and zero scale.
		Sprite[] prefcub = new Sprite[GL.AmountElement + 1];

		Vector3[] prefcubScale = new Vector3[GL.AmountElement + 1];

		for (int i = 1; i< GL.AmountElement + 1; i++) {

			GameObject gameObjectThis = Resources.Load("el"+i) as GameObject;

			prefcub[i] = gameObjectThis.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;

			Vector3 vectorScale = gameObjectThis.transform.GetChild(0).localScale;

			vectorScale = new Vector3(vectorScale.x*gameObjectThis.transform.localScale.x,vectorScale.y*gameObjectThis.transform.localScale.y,vectorScale.z*gameObjectThis.transform.localScale.z);

			prefcubScale [i] = vectorScale;
					}

		for (int i = 1; i< DataLevelsMas.Length+1; i++) 
		{

			Transform TextmapThis = Instantiate(Textmap, Vector3.zero, Quaternion.identity) as Transform;

			TextmapThis.parent = PanelText;

			TextmapThis.GetComponent<UnityEngine.UI.Text>().text = i.ToString();

			TextmapThis.localScale = new Vector3(1,1,1);

			TextmapThis.localPosition = Vector3.zero;

			for (int j= 0; j < 5;j++) {

				Transform ImageFructsPrefThis = Instantiate(ImageFructsPref, Vector3.zero, Quaternion.identity) as Transform;
				
				ImageFructsPrefThis.GetComponent<UnityEngine.UI.Image>().sprite = prefcub[map[i,j]];

				ImageFructsPrefThis.parent = PanelFructs;

				ImageFructsPrefThis.localScale = prefcubScale[map[i,j]];
					
			}

		}


	}
	
	void Update () {

		// Scrolling up lowers the panel by 100 units per wheel step.
		PanelSlider.GetComponent<RectTransform>().anchoredPosition -= (Input.mouseScrollDelta*100); 
	
	}
}
