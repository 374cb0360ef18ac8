/*
 * A target that joins the player's GunZombileList in Start, when Life takes MAXLIFE; at Life 0 or
 * below GetShot removes it from that list at once rather than at frame end, clears
 * Gun_lastShotZombie if it pointed here, and destroys it.
 */
using UnityEngine;
using System.Collections;

//路上的僵尸，被枪射击
public class Zombie : MonoBehaviour {
	
	//生命上限
	public float MAXLIFE = 10;
	//当前生命
	internal float Life;
	
	void Start () {
		Life = MAXLIFE;
		//进入射程列表
		PlayerControls.player.GunZombileList.Add(this);
	}
	
	//被射击
	public void GetShot(float damage){
		Life -= damage;
		if(Life <= 0){
			PlayerControls.player.GunZombileList.Remove(this);
			if(PlayerControls.player.Gun_lastShotZombie == this){
				PlayerControls.player.Gun_lastShotZombie = null;
			}
			Destroy(gameObject);
		}
	}
	
	//销毁时离开射程列表
	void OnDestroy(){
		PlayerControls.player.GunZombileList.Remove(this);
	}
}
