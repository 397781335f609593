/*
 * Moves a score UI element to GL.TRTextPoints over one second after a 1 s delay, then adds its
 * point value to GL.points and destroys itself.
 */
using UnityEngine; 
using UnityEngine.UI;
using System.Collections;

public class MovePoint : MonoBehaviour {
	
	private RectTransform rect;
	public float t = 0f;
	private Vector3 pointStart;
	public int point = 0;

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

        rect.anchoredPosition = Vector3.Lerp(pointStart, GL.TRTextPoints, t);

		if(t >= 1f)
		{
		    GL.points +=point;

			Destroy(gameObject);
		}
	 }

	IEnumerator SetMove()
	{
		yield return new WaitForSeconds(1f);

		GoMove = true;
	}
}
