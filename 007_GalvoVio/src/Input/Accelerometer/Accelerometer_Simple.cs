using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace GalvoVio.Input.Accelerometer
{
	/// <summary>
	/// A simple class for handling calculation of gravity rotations and calibration.
	/// </summary>
	public class Accelerometer_Simple
	{
		// Public changeable settings
		public bool isCalibrated;
		public bool isCalibrating;
		public float calibrationTime;
		public float calibrationMidTime = 1.0f;
		public float calibrationTimeThreshold = 2.0f;
		public float MaxClampRotation = 60.0f;
		public float TiltClampMin = -1.0f;
		public float TiltClampMax = 1.0f;
		public bool isLeft; // For iOS and Android. True if holding left
		/// <summary>
		/// Sets the length of every per-controller array below; indices 0 and 1 only.
		/// </summary>
		private static readonly int numberOfSupportedHandles = 2;
		public static readonly float TiltRestThresholdMin = -0.05f;
		public static readonly float TiltRestThresholdMax = 0.05f;

		// Calculation Values - WARNING - Do not touch or modify any of these values - these are for calculations of calibration only
		public Vector3[] currentAccelerations = new Vector3[numberOfSupportedHandles];
		public Vector3[] currentAngularVelocitys = new Vector3[numberOfSupportedHandles];
		public Vector3[] currentAngles = new Vector3[numberOfSupportedHandles];
		public Quaternion[] currentQuaternions = new Quaternion[numberOfSupportedHandles];
		public Vector3[] currentEulerAngles = new Vector3[numberOfSupportedHandles];
		public Vector3[] OffsetRotations = new Vector3[numberOfSupportedHandles];
		public Vector3[] currentRotations = new Vector3[numberOfSupportedHandles];
		public AccelerometerCalibrator accelCalib = new AccelerometerCalibrator(); // Keep A seperate for each controller

		// Calculation Functions
		public float GetOffset(float angle, ref float offset)
		{
			// Wraps the angle by whole turns once it drifts 0.97 or more from the offset, e.g.
			// angle 1.5 with offset 0 moves the offset to 1 and returns 0.5.
			if (angle - offset >= 0.97f)
				offset += 1.0f;
			else if (angle - offset <= -0.97f)
				offset -= 1.0f;
			// The offset is kept between calls through the ref, so it builds up over repeated
			// wraps.
			angle -= offset;
			return angle;
		}
		public float GetNormalizeRotation(float angle)
		{
			// The clamp limit is compared as a fraction of a turn; with MaxClampRotation 60 the
			// band is about ±0.1667.
			if (angle <= (MaxClampRotation / 360.0f) && angle >= -(MaxClampRotation / 360.0f))
				angle = angle / MaxClampRotation * 360.0f; // Number needs to be kept between -1 to 1, e.g. -0.2, 1.0, or 0.0
			else if (angle > (MaxClampRotation / 360.0f))
				angle = TiltClampMax;
			else if (angle < -(MaxClampRotation / 360.0f))
				angle = TiltClampMin;
			// Values inside the rest band (-0.05 to 0.05) are snapped to zero so small jitter
			// reads as no tilt.
			if ((angle > TiltRestThresholdMin) && (angle < TiltRestThresholdMax))	//	-clampRotation ~ clampRotation range
				angle = 0.0f;	//	rest range
			return angle;
		}
		/// <summary>
		/// Returns angles in radians; Asin gives NaN if its argument leaves -1 to 1 on a quaternion
		/// that is not unit length.
		/// </summary>
		public Vector3 Quat2Euler(Quaternion _quaternion)
		{
			Vector3 euler = new Vector3((float)Math.Asin(2.0f * (_quaternion.X * _quaternion.Z - _quaternion.W * _quaternion.Y)),
					   (float)Math.Atan2(2.0f * _quaternion.X * _quaternion.W + 2.0f * _quaternion.Y * _quaternion.Z, 1.0f - 2.0f * (_quaternion.Z * _quaternion.Z + _quaternion.W * _quaternion.W)),
					   (float)Math.Atan2(2.0f * _quaternion.X * _quaternion.Y + 2.0f * _quaternion.Z * _quaternion.W, 1.0f - 2.0f * (_quaternion.Y * _quaternion.Y + _quaternion.Z * _quaternion.Z)));
			return euler;
		}
		/// <summary>
		/// Has no body, so the per-player arrays are never refreshed here.
		/// </summary>
		public void UpdateAccelerometer_Simple(float DeltaTime, int IndexOfThisPlayer)
		{
		}
		public void ResetCalibration()
		{
			accelCalib.ResetOriginCalibrator();
		}
		public void SetCalibration(bool useAverage)
		{
			// Only slot 0 of currentAngles is used, whichever player is calibrating.
			accelCalib.SetOriginCalibrator(currentAngles[0], useAverage);
		}
		// ============= Stub Functions ============================================
		public void DisposeAccelerometer(int IndexOfPlayer)
		{
		}
		public void StartAccelerometer(int IndexOfPlayer)
		{
		}

	}

}
