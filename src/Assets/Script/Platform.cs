/*
 * Each call slides this road piece toward the player by Speed × deltaTime, but only in a normal
 * game with the player alive; the piece leaves the player's PlatformList when it is destroyed at
 * frame end.
 */
using UnityEngine;
using System.Collections;

//一段平台，长度为comlength，游戏中向人物移动
public class Platform : MonoBehaviour {
	
	//平台更新，由PlayerControls.TransformPlatforms每帧调用
	public void selfUpdate(){
		PlayerControls player = PlayerControls.player;
		if(player.isNormalGame() && !player.PlayerIsDead()){
			transform.position = transform.position - new Vector3(0, 0, player.Speed * Time.deltaTime);
			
			//落后人物一个平台长度后销毁
			if(transform.position.z <= -player.comlength){
				Destroy(gameObject);
			}
		}
	}
	
	//销毁时离开平台列表
	void OnDestroy(){
		PlayerControls.player.PlatformList.Remove(this);
	}
}
