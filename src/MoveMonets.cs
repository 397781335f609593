/*
 * Moves a coin UI element from its start position to GL.TRTextMonets over one second after a 0.1 s
 * delay, then adds its value to GL.AmountsMonets and destroys itself.
 */
using UnityEngine; 
using UnityEngine.UI;
using System.Collections;

public class MoveMonets : MonoBehaviour {

	private RectTransform rect;
	public float t = 0f;
	private Vector3 pointStart;
	int point = 0;
	public int PointFactor = 10;

	private bool GoMove;

	void Start(){
		rect = GetComponent<RectTransform> ();
		pointStart = rect.anchoredPosition;
		StartCoroutine (SetMove());
	}

	 void Update () {

		if (!GoMove)
			return;

		t += Time.deltaTime;
        rect.anchoredPosition = Vector3.Lerp(pointStart, GL.TRTextMonets, t);
		
		if(t >= 1f)
		{
		    if(GL.FlagCoin)
		    {
			// With GL.FlagCoin the coin is worth PointFactor or PointFactor + 1, since the integer
			// Random.Range excludes its upper bound.
			point = PointFactor + Random.Range(0,2);
		    } else 
			{
			  point = PointFactor;
			}

            GL.AmountsMonets +=point;
			Destroy(gameObject);
		}
	}


	IEnumerator SetMove()
	{
		yield return new WaitForSeconds(0.1f);

		GoMove = true;
	}
}
