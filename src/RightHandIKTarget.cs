using UnityEngine;

public class RightHandIKTarget : MonoBehaviour
{
	//default Hand Position
	public Vector3 position;

    [Header ("Hand Animation Index (Give hand specific anim set)")]
	public int handAnimationIndex;

    [Header("Virtual IK Position")]
	public Vector3 loweredPosition;
	public Vector3 loweredForwardRotation;

	public void Initiate (Character character)
	{
		transform.SetParent(character.chestBone);
		transform.localPosition = position;
		transform.localScale = Vector3.one;

        //Set left and right hand target
		character.righthandIKTarget = transform;
		character.lefthandIKTarget = transform.GetChild(0);

		//Let chracter know this is the hand anim type
		character.GetComponent<Animator>().SetInteger("HandIndex", handAnimationIndex);

	}

	public void LowerWeapon (Character character)
	{
		transform.localPosition = loweredPosition;
		character.forwardTarget.localEulerAngles = loweredForwardRotation;
	}


}
