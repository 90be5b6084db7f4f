/*
 * Drives the shake detector directly in the test process through Accelerometer.Read, which reaches
 * every started sensor in the process, so these tests share the "in process" collection and stop
 * their detector at the end.
 */
using Microsoft.Devices.Sensors;
using Microsoft.Xna.Framework;
using ShakeShakeShake;
using Xunit;

namespace CountIT.Tests
{
    [Collection("in process")]
    public class ShakeDetectorTests
    {
        /// <summary>
        /// Takes readings as x, y, z triples.
        /// </summary>
        private static void Read(params float[] readings)
        {
            for (int i = 0; i < readings.Length; i += 3)
            {
                Accelerometer.Read(new Vector3(readings[i], readings[i + 1], readings[i + 2]));
            }
        }

        [Fact]
        public void A_shake_needs_two_axes_twice_in_a_row_and_counts_once_until_calm()
        {
            var detector = new AccelerometerSensorShakeDetector { ShakeThreshold = 0.3 };
            int shakes = 0;
            detector.ShakeDetected += (sender, e) => shakes++;
            detector.Start();

            // Expected: jumps on one axis alone never count; a two-axis jump counts only after a
            // second one in a row, and jumps while still shaking count again only after a calm
            // reading.
            Read(1, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0);
            Assert.Equal(0, shakes);
            Read(1, 1, 0, 1, 1, 0);
            Assert.Equal(0, shakes);
            Read(0, 0, 0, 1, 1, 0, 0, 0, 0, 1, 1, 0);
            Assert.Equal(1, shakes);
            Read(1, 1, 0, 0, 0, 0, 1, 1, 0);
            Assert.Equal(2, shakes);
            detector.Stop();
        }

        [Fact]
        public void Two_handlers_each_hear_a_shake()
        {
            var detector = new AccelerometerSensorShakeDetector();
            int shakes = 0;
            detector.ShakeDetected += (sender, e) => shakes++;
            detector.ShakeDetected += (sender, e) => shakes++;
            detector.Start();

            Read(0, 0, 0, 1, 1, 0, 0, 0, 0);
            Assert.Equal(2, shakes);
            detector.Stop();
        }
    }
}
