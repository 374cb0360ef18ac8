/*
 * Lays road pieces ahead of the player, each a copy of a random prefab that is parented here and
 * added to PlatformList; reset starts at z 0, and Update keeps extending the road once reset has
 * set NewPlatformCopy.
 */
using UnityEngine;
using System.Collections;

//平台生成器，生成的平台都是它的子对象
public class PlatformCreator : MonoBehaviour {
	
	//平台预置
	public Platform[] PlatformPrefabs;
	//最新生成的平台
	internal Transform NewPlatformCopy;
	
	//新游戏：从人物位置向前铺设平台
	public void reset(){
		NewPlatformCopy = null;
		createPlatform(0);
		createAhead();
	}
	
	void Update () {
		//游戏中继续铺设
		if(NewPlatformCopy != null){
			createAhead();
		}
	}
	
	//最新的平台要在两个平台长度之外
	private void createAhead(){
		int comlength = PlayerControls.player.comlength;
		// Adds a piece every comlength until the newest is past twice that distance: with
		// comlength 10, reset lays pieces at 0, 10, 20 and 30.
		while(NewPlatformCopy.position.z <= comlength * 2){
			createPlatform(NewPlatformCopy.position.z + comlength);
		}
	}
	
	private void createPlatform(float z){
		Platform copy = Instantiate(PlatformPrefabs[Random.Range(0, PlatformPrefabs.Length)], new Vector3(0, 0, z), Quaternion.identity) as Platform;
		copy.transform.parent = transform;
		NewPlatformCopy = copy.transform;
		PlayerControls.player.PlatformList.Add(copy);
	}
}
