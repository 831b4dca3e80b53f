/*
 * Drifts a pool of cloud sprites rightward across a 1280 by 800 area centred on this transform.
 * Start creates maxlimit clouds with random sprite, position, depth and speed; Update moves each
 * one and, once it passes x 640, respawns it to the left with fresh random values.
 */
using UnityEngine;

public class CloudControl : MonoBehaviour {

	public GameObject cloudCell;
	public int maxlimit = 100;
	public float speed = 400;
	public string[] cloudNames = {"cloud1", "cloud2", "cloud3"};

	/// <summary>
	/// Parallel lists: speedList[i] is the speed of list_[i].
	/// </summary>
	System.Collections.Generic.List<UISprite> list_ = new System.Collections.Generic.List<UISprite>();
	System.Collections.Generic.List<float> speedList = new System.Collections.Generic.List<float>();

	// Use this for initialization
	void Start () {
		CreateBufferTexture();
	}

	private void CreateBufferTexture(){
		for(int i = 0; i < maxlimit; i++){
			int randIndex = (int)Mathf.Floor(Random.value*cloudNames.Length);
			GameObject tmpPrefab = UITools.createPrefab(cloudCell, this.transform);
			Vector3 tmpPos = new Vector3(Random.value*1280-640, Random.value*800-400, 0);
			tmpPrefab.transform.localPosition = tmpPos;
			
			UISprite mSprite = tmpPrefab.GetComponent<UISprite>();
			mSprite.spriteName = cloudNames[randIndex];
			// Sprites are drawn at twice their atlas size.
			mSprite.width = mSprite.atlas.GetSprite(mSprite.spriteName).width*2;
			mSprite.height = mSprite.atlas.GetSprite(mSprite.spriteName).height*2;
			if(Random.value>0.7f){
				mSprite.depth = 0;
			}else{
				mSprite.depth = -7;
			}
			list_.Add(mSprite);
			// With speed 400, each cloud gets 320 to 480 units per second.
			speedList.Add(speed * (0.8f + Random.value*0.4f));
		}
	}

	void Overfunction(UITexture tex_){
		Vector3 pos = new Vector3(Random.value*-640- tex_.mainTexture.width, Random.value*250-100, 0);
		tex_.transform.localPosition = pos;
		CommMethods.GameObjectTweenMove(tex_.gameObject, delegate() {
			Overfunction(tex_);
		}, new Vector3(640, pos.y, 0), 10);
	}



	// Update is called once per frame
	void Update () {
		for(int i= 0; i<list_.Count; i++){
			list_[i].transform.localPosition += new Vector3(speedList[i] * Time.deltaTime, 0, 0);
			if(list_[i].transform.localPosition.x > 640){
				// The respawn x lies between -960 and -320, less the sprite width.
				Vector3 pos = new Vector3(-320- Random.value*640- list_[i].width, Random.value*800-400, 0);
				list_[i].transform.localPosition = pos;
				speedList[i] = (speed * (0.8f + Random.value*0.4f));
				if(Random.value>0.6f){
					list_[i].depth = 0;
				}else{
					list_[i].depth = -7;
				}				
			}
		}
	}
}
