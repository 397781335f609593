/*
 * Removes a game element once StartDestruct is called. The element is recoloured and retagged
 * "el0" immediately. After TimeEff seconds it spawns an effect, a canvas coin effect and the
 * explosion sound, plus floating points text if point is positive. After LifeTime + TimeEff
 * seconds it leaves GL.ElGen and is destroyed.
 */
using UnityEngine;

public class DestructElement : MonoBehaviour {
	
	public Color colord;
	public bool StartDest;
	private float ctime;
	
	public Transform effectPref;
	public float TimeEff;
	
	bool EffActive = true;
	float ctime1;
    public int point;
	
	public float Pitch;
	
	public void StartDestruct()
	{
		StartDest = true;
		
		transform.GetChild(0).GetComponent<SpriteRenderer>().color = colord;
		transform.tag = "el0";
	}
    public float LifeTime = 1f;
	void Update()
	{
		if(StartDest)
		{
			if(ctime < LifeTime + TimeEff)
			{
				ctime += Time.deltaTime;
			} else {
				
				ctime= 0;
				
				// The lookup is by reference; if the Transform is not in the list, index is -1 and
				// nothing is removed.
				int index = GL.ElGen.FindIndex(x => x == transform);
		
				if(index > -1)
				{
					GL.ElGen.RemoveAt(index);
				}
				
				Destroy(gameObject);
			}
				
				
				if(EffActive)
				{
					if(ctime1 < TimeEff)
					{
						ctime1 += Time.deltaTime;
					} else {
						EffActive = false;
						
						Transform eff = Instantiate(effectPref, transform.position, Quaternion.identity) as Transform;
						
						Vector3 wp = Camera.main.WorldToScreenPoint(transform.position);


                        Transform effMonet = Instantiate(GL.effectMonets, Vector3.zero, Quaternion.identity) as Transform;
                        effMonet.parent = GL.CanvasTransform;
                        effMonet.localScale = new Vector3(1f, 1f, 1f);
                        // The screen position is divided by the canvas scale to turn it into
                        // canvas anchored units.
                        effMonet.GetComponent<RectTransform>().anchoredPosition = wp / GL.CanvasTransform.localScale.x;

						// Each destroyed element raises the shared pitch by 0.01 up to a cap of
						// 1.5. This element's Pitch offset is added on top when the sound plays.
						GL.Pith += 0.01f;
						if(GL.Pith > 1.5f)
						{
							GL.Pith = 1.5f;
						}
						
						GL.Sound_boom.GetComponent<AudioSource>().pitch = (GL.Pith + Pitch);
						GL.Sound_boom.GetComponent<AudioSource>().Play();
						
						if(point > 0)
						{
							wp = Camera.main.WorldToScreenPoint(transform.position);
							
							Transform effTextPoint = Instantiate(GL.effectTextPoints, Vector3.zero, Quaternion.identity) as Transform;
							effTextPoint.parent = GL.CanvasTransform;
							effTextPoint.localScale = new Vector3(1f, 1f, 1f);
							effTextPoint.GetComponent<RectTransform>().anchoredPosition = wp / GL.CanvasTransform.localScale.x;
							// The "#,###" format groups thousands, so 1500 displays as "1,500".
							effTextPoint.GetComponent<UnityEngine.UI.Text>().text = string.Format("{0:#,###}",point);
							effTextPoint.GetComponent<MovePoint>().point = point;
						}
					}
					
				}
			}
	}
}
