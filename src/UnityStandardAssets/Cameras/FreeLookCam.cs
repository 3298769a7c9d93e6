/*
 * Drives a third-person camera rig from the mouse. Each frame, unless a menu is flagged open,
 * horizontal mouse motion turns the root around Y and vertical motion tilts the child pivot around
 * X. The scroll wheel nudges the wall-clip component's target distance. Position follows the
 * target separately, through a lerp in FollowTarget. The base Awake must run first so that the
 * pivot transform is found.
 */
using System;
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class FreeLookCam : PivotBasedCameraRig
    {
		// This script is designed to be placed on the root object of a camera rig,
		// comprising 3 gameobjects, each parented to the next:

		// 	Camera Rig
		// 		Pivot
		// 			Camera

		// Variables that are used in multiple functions.
		public static FreeLookCam code;
		[SerializeField] float m_MoveSpeed = 1f;                      // How fast the rig will move to keep up with the target's position.
		[Range(0f, 10f)]
		[SerializeField] float m_TurnSpeed = 1.5f;
		[SerializeField] float m_TurnSmoothing = 0f;                  // How much smoothing to apply to the turn input, to reduce mouse-turn jerkiness
		[SerializeField] float m_TiltMax = 75f;                       // The maximum value of the x axis rotation of the pivot.
		[SerializeField] float m_TiltMin = 45f;                       // The minimum value of the x axis rotation of the pivot.
		[SerializeField] bool m_LockCursor = false;                   // Whether the cursor should be hidden and locked.
		[SerializeField] bool m_VerticalAutoReturn = false;           // set wether or not the vertical axis should auto return

		float m_LookAngle;                    // The rig's y axis rotation.
		float m_TiltAngle;                    // The pivot's x axis rotation.
		const float k_LookDistance = 100f;    // How far in front of the pivot the character's look target is.
		private Vector3 m_PivotEulers;
		private Quaternion m_PivotTargetRot;
		private Quaternion m_TransformTargetRot;
		ProtectCameraFromWallClip protectCameraFromWall;
		public Camera cam;
		public Transform pivot;

		/// <summary>
		/// Per-frame zoom step taken from the scroll wheel and kept between -2 and 2.
		/// </summary>
		float camDist;

		protected override void Awake()
		{
			if (!code)
            {
				code = this;

				base.Awake();
				// Lock or unlock the cursor.
				Cursor.lockState = m_LockCursor ? CursorLockMode.Locked : CursorLockMode.None;
				Cursor.visible = !m_LockCursor;
				// The scroll zoom in HandleRotationMovement writes to this component, so the rig
				// needs one on the same object.
				protectCameraFromWall = GetComponent<ProtectCameraFromWallClip>();
			}
		}

		/// <summary>
		/// Only zeroes the angles; rotation is rebuilt from them on every Update, so the rig snaps
		/// or slerps back on the next frame.
		/// </summary>
		public void Reset()
        {
			m_LookAngle = 0f;
			m_TiltAngle = 0f;
        }

		protected void Update()
		{
			// While a menu sets the flag, no rotation, zoom or cursor relock happens.
			if (Global.code && Global.code.onGUI)
				return;
			
			HandleRotationMovement();
			if (m_LockCursor && Input.GetMouseButtonUp(0))
			{
				Cursor.lockState = m_LockCursor ? CursorLockMode.Locked : CursorLockMode.None;
				Cursor.visible = !m_LockCursor;
			}
		}


		void OnDisable()
		{
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
		}

		protected override void FollowTarget(float deltaTime)
        {
            // The lerp factor is deltaTime times m_MoveSpeed, so with speed 1 at 60 fps the rig
            // closes about 1.7% of the remaining gap per call and eases in without overshooting.
            if (m_Target == null) return;
            // Move the rig towards target position.
            transform.position = Vector3.Lerp(transform.position, m_Target.position, deltaTime*m_MoveSpeed);
		}

		private void HandleRotationMovement()
		{
			m_TurnSpeed = 20;

			if (Input.GetAxis("Mouse ScrollWheel") != 0 && !Global.code.onGUI)
			{
				// Scrolling up gives a negative step, so a reading of 0.1 subtracts 0.1 from
				// targetdist.
				camDist = -Input.GetAxis("Mouse ScrollWheel") * 1;
				if (camDist < -2)
				{
					camDist = -2;
				}
				else if (camDist > 2)
				{
					camDist = 2;
				}
				protectCameraFromWall.targetdist += camDist;
			}

			float hAxis = 0;
			float vAxis = 0;

			if (Input.GetAxis("Mouse X") != 0)
			{
				hAxis = Input.GetAxis("Mouse X");
			}

			if (Input.GetAxis("Mouse Y") != 0)
			{
				vAxis = Input.GetAxis("Mouse Y");
			}

			m_LookAngle += hAxis * 1;
			m_TransformTargetRot = Quaternion.Euler(0f, m_LookAngle, 0f);

			if (m_VerticalAutoReturn)
			{
				// Maps the current axis straight to a tilt instead of accumulating it; Mathf.Lerp
				// clamps t, so with defaults vAxis 0.5 gives -22.5, vAxis -1 gives 75 and no input
				// gives 0.
				m_TiltAngle = vAxis > 0 ? Mathf.Lerp(0, -m_TiltMin, vAxis) : Mathf.Lerp(0, m_TiltMax, -vAxis);
			}
			else
			{
				m_TiltAngle -= vAxis * 1;
				// and make sure the new value is within the tilt range
				m_TiltAngle = Mathf.Clamp(m_TiltAngle, -m_TiltMin, m_TiltMax);
			}

			// Tilt input around X is applied to the pivot (the child of this object)
			m_PivotTargetRot = Quaternion.Euler(m_TiltAngle, m_PivotEulers.y, m_PivotEulers.z);

			// Slerp with t equal to smoothing times deltaTime covers a fraction of the way each
			// frame, while zero smoothing snaps straight to the target.
			if (m_TurnSmoothing > 0)
			{
				m_Pivot.localRotation = Quaternion.Slerp(m_Pivot.localRotation, m_PivotTargetRot, m_TurnSmoothing * Time.deltaTime);
				transform.localRotation = Quaternion.Slerp(transform.localRotation, m_TransformTargetRot, m_TurnSmoothing * Time.deltaTime);
			}
			else
			{
				m_Pivot.localRotation = m_PivotTargetRot;
				transform.localRotation = m_TransformTargetRot;
			}
		}
	}
}
