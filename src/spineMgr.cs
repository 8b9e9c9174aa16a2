/*
 * SpineMgr is declared here with no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;

public class SpineMgr
{

}
