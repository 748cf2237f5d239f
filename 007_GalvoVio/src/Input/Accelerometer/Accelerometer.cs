/*
 * Supports tilt input. AccelerometerCalibrator gathers rotation samples and sets an origin offset,
 * either from their average or from one reading. Accelerometer_Simple keeps per-handle arrays of
 * motion readings for two handles, plus helpers that unwrap, normalise and convert angles.
 * SetCalibration passes handle 0's current angle to the calibrator, and ResetCalibration clears
 * the calibrator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Color = Microsoft.Xna.Framework.Color;

namespace GalvoVio.Input.Accelerometer
{
    public class AccelerometerCalibrator
    {
        public List<Vector3> OriginReadings = new List<Vector3>();
        public Vector3 OriginOffset;
        public void UpdateOriginCallibration(Vector3 currentRotation)
        {
            OriginReadings.Add(currentRotation);
        }
        public void ResetOriginCalibrator()
        {
            OriginOffset = new Vector3();
            OriginReadings.Clear();
        }
        public void SetOriginCalibrator(Vector3 currentReading, bool useAverage)
        {            
            if (useAverage)
            {
                // LINQ Average throws on an empty sequence, so at least one reading must be
                // collected before this is called with useAverage.
                OriginOffset = new Vector3((float)OriginReadings.Average(x => x.X), (float)OriginReadings.Average(x => x.Y), (float)OriginReadings.Average(x => x.Z));
            }
            else
            {
                OriginOffset = currentReading;
            }
            // The readings are cleared once used, so the next calibration collects afresh.
            OriginReadings.Clear();
        }
    }

    public class Accelerometer_Simple
    {
        private static readonly int numberOfSupportedHandles = 2;

        /// <summary>
        /// Each array holds one entry per handle, at indices 0 and 1.
        /// </summary>
        public Vector3[] currentAccelerations = new Vector3[numberOfSupportedHandles];
        public Vector3[] currentAngularVelocitys = new Vector3[numberOfSupportedHandles];
        public Vector3[] currentAngles = new Vector3[numberOfSupportedHandles];
        public Quaternion[] currentQuaternions = new Quaternion[numberOfSupportedHandles];
        public Vector3[] currentEulerAngles = new Vector3[numberOfSupportedHandles];
        
        public Vector3[] OffsetRotations = new Vector3[numberOfSupportedHandles];
        public Vector3[] currentRotations = new Vector3[numberOfSupportedHandles];

        public AccelerometerCalibrator accelCalib = new AccelerometerCalibrator();

        public static readonly float TiltRestThresholdMin = -0.05f;
        public static readonly float TiltRestThresholdMax = 0.05f;

        public float calibrationTime = 0f;
        public float calibrationMidTime = 1f;
        public float calibrationTimeThreshold = 2f;
        public bool isCalibrated = false;
        public bool isCalibrating = false;

        public float MaxClampRotation = 60f;
        public float TiltClampMin = -1f;
        public float TiltClampMax = 1.0f;
        public bool isLeft = false;

        /// <summary>
        /// Moves offset by 1 toward the angle whenever the two differ by 0.97 or more, then returns
        /// the angle minus the updated offset; each call applies at most one step. For example,
        /// with offset 0 and angle 0.98, offset becomes 1 and the result is -0.02. Because offset
        /// is passed by ref, it persists between calls.
        /// </summary>
        public float GetOffset(float angle, ref float offset)
        {
            if (angle - offset >= .97f)
            {
                offset += 1f;
            }
            else if(angle - offset <= -.97f)
            {
                offset -= 1f;
            }
            angle -= offset;
            return angle;
            
        }

        /// <summary>
        /// Angles within plus or minus MaxClampRotation/360 scale linearly to the clamp range;
        /// larger ones clamp to TiltClampMax or TiltClampMin, and anything strictly inside the rest
        /// band becomes 0. With MaxClampRotation at 60, the limit is about 0.1667. An angle of 0.1
        /// becomes 0.1 / 60 * 360 = 0.6, while 0.005 becomes 0.03, which falls in the band and
        /// returns 0.
        /// </summary>
        public float GetNormalizeRotation(float angle)
        {
            if (angle <= MaxClampRotation / 360f && angle >= -MaxClampRotation / 360f)
            {
                angle = (angle / MaxClampRotation) * 360f;
            }
            else if (angle > MaxClampRotation / 360f)
            {
                angle = TiltClampMax;
            }
            else if (angle < -MaxClampRotation / 360f)
            {
                angle = TiltClampMin;
            }

            if (angle > TiltRestThresholdMin && angle < TiltRestThresholdMax)
            {
                angle = 0.0f;
            }
            
            return angle;
        }
        
        /// <summary>
        /// All three angles are in radians: Asin keeps the first in [-π/2, π/2], and Atan2 keeps
        /// the other two in [-π, π].
        /// </summary>
        public Vector3 Quat2Euler(Quaternion _quaternion)
        {
            float[] angles = new float[3];
            angles[0] = (float)Math.Asin(2.0f * (_quaternion.X * _quaternion.Z - _quaternion.W * _quaternion.Y));
            angles[1] = (float)Math.Atan2(2.0f * _quaternion.X * _quaternion.W + 2.0f * _quaternion.Y * _quaternion.Z, 1 - 2.0f * (_quaternion.Z * _quaternion.Z + _quaternion.W * _quaternion.W));     // Yaw 
            angles[2] = (float)Math.Atan2(2.0f * _quaternion.X * _quaternion.Y + 2.0f * _quaternion.Z * _quaternion.W, 1 - 2.0f * (_quaternion.Y * _quaternion.Y + _quaternion.Z * _quaternion.Z));      // Roll

            return new Vector3(angles[0], angles[1], angles[2]);
        }

        public void UpdateAccelerometer_Simple(float DeltaTime, int IndexOfThisPlayer)
        {
        }

        public void ResetCalibration()
        {
            accelCalib.ResetOriginCalibrator();
        }

        /// <summary>
        /// Handle 0's currentAngles entry is the reading passed, whichever handle is being
        /// calibrated.
        /// </summary>
        public void SetCalibration(bool useAverage)
        {
            accelCalib.SetOriginCalibrator(currentAngles[0], useAverage);
        }


        public void DisposeAccelerometer(int IndexOfPlayer)
        {
            
        }

        public void StartAccelerometer(int IndexOfPlayer)
        {

            
        }
        public Accelerometer_Simple()
        {
            
        }
    }
}
