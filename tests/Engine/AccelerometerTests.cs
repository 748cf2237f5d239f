/*
 * Checks Accelerometer_Simple's calibration: turning it on sets the origin offset to the mean of
 * the readings fed to accelCalib, and turning it off sets it to the first current angle.
 */
using GalvoVio.Input.Accelerometer;
using Microsoft.Xna.Framework;
using Xunit;

namespace Tests.Engine
{
    public class AccelerometerTests
    {
        [Fact]
        public void AveragingCalibrationTakesTheMeanOfTheReadings()
        {
            var accelerometer = new Accelerometer_Simple();
            accelerometer.accelCalib.UpdateOriginCallibration(new Vector3(1, 2, 3));
            accelerometer.accelCalib.UpdateOriginCallibration(new Vector3(3, 4, -1));
            accelerometer.SetCalibration(true);
            // (1, 2, 3) and (3, 4, -1) average to (2, 3, 1).
            Assert.Equal(new Vector3(2, 3, 1), accelerometer.accelCalib.OriginOffset);

            accelerometer.currentAngles[0] = new Vector3(0.5f, 0, 0);
            accelerometer.SetCalibration(false);
            Assert.Equal(new Vector3(0.5f, 0, 0), accelerometer.accelCalib.OriginOffset);
        }
    }
}
