/*
 * On request, drops at most one entry of items, chosen by percentage weights, and scatters money
 * drops on a circle around the object.
 */
using UnityEngine;

public class DropItem : MonoBehaviour {

	public GameObject[] items;
	public float[] itemProbability;
	
	public Vector2 moneyNum;
	
	private float radius = 5f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Weights are summed against a roll in [0,100]. With itemProbability {20, 30}, a roll of 35 is
	/// not below 20 but is below 50, so items[1] drops. If the weights sum to less than 100, high
	/// rolls drop nothing.
	/// </summary>
	public void Drop() {
		float roll = Random.value*100f;
		float sum = 0f;
		
		for(int i=0; i<itemProbability.Length; i++) {
			sum += itemProbability[i];
			
			if(roll < sum) {
				if(items[i].tag == "Money") {
					int min = (int)moneyNum.x;
					int max = (int)moneyNum.y;
					int num = 0;
					
					if(min == 0 && max == 0) {
						num = 1;
						Instantiate(items[i], this.transform.position, Quaternion.identity);
					}else {
						// The int overload of Random.Range excludes its maximum, hence max+1.
						// Coins sit at radius 5 in equal yaw steps, so 4 coins land at 0, 90, 180
						// and 270 degrees, and the object is left turned to the last step.
						num = Random.Range(min, max+1);
						
						float angle = 360.0f/num;
						for(int j=0; j<num; j++) {
							
							this.transform.eulerAngles = new Vector3(0, angle*j, 0);
							
							Vector3 moneyPos = this.transform.position + this.transform.forward*radius;
							
							Instantiate(items[i], moneyPos, Quaternion.identity);
						}
					}
				}else {
					Instantiate(items[i], this.transform.position, Quaternion.identity);
				}
				
				return;
			}
		}
	}
}
