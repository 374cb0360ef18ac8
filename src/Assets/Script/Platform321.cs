using UnityEngine;
using System.Collections;

//主菜单背景场景上的脚本，PlayerControls在主菜单时关闭它
public class Platform321 : MonoBehaviour {
}
