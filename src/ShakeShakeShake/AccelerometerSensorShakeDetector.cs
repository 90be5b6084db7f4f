/*
 * Turns accelerometer readings into a shake event. Each new reading is compared with the previous
 * one, and a shake is reported when two consecutive pairs change by more than ShakeThreshold on at
 * least two axes. The sensor is subscribed only while someone listens to ShakeDetected, and Start
 * and Stop control whether readings arrive at all.
 */
using System;
using Microsoft.Devices.Sensors;
using Microsoft.Xna.Framework;

namespace ShakeShakeShake
{
    public class AccelerometerSensorShakeDetector : IDisposable
    {
        private AccelerometerReading _lastReading;
        public double ShakeThreshold
        {
            get { return _ShakeThreshold; }
            set
            {
                _ShakeThreshold = value;
            }
        }
        /// <summary>
        /// Default change, in g, allowed between consecutive readings. MainPage overwrites it from
        /// its settings on each navigation.
        /// </summary>
        private double _ShakeThreshold = 0.5;
        private readonly Accelerometer _sensor = new Accelerometer();

        private int _shakeCount;
        private Boolean _shaking;
        public AccelerometerSensorShakeDetector()
        {
            var accel = new Accelerometer();
            if (accel.State == SensorState.NotSupported)
            {
                // Construction throws on a device without an accelerometer, so callers must create
                // the detector only where the sensor exists.
                throw new NotSupportedException("Accelerometer not supported on this device");
            }
            _sensor = accel;            
        }

        public SensorState State { get { return _sensor.State; } }
        public void Dispose()
        {
          if (_sensor != null)_sensor.Dispose();
        }

        private event EventHandler ShakeDetectedHandler;
        public event EventHandler ShakeDetected
        {
            add
            {
                // The sensor callback is hooked when the first handler arrives and unhooked when
                // the last one leaves, so readings are not processed when no one is listening.
                if (ShakeDetectedHandler == null) _sensor.CurrentValueChanged += ReadingChanged;
                ShakeDetectedHandler += value;
            }
            remove
            {
                ShakeDetectedHandler -= value;
                if (ShakeDetectedHandler == null) _sensor.CurrentValueChanged -= ReadingChanged;
            }
        }

        public void Start()
        {
            if (_sensor!=null) _sensor.Start();
        }
        public void Stop()
        {
            if (_sensor != null) _sensor.Stop();
        }

        private void ReadingChanged(object sender, SensorReadingEventArgs<AccelerometerReading> e)
        {
            if (_sensor.State == SensorState.Ready)
            {
                var reading = e.SensorReading;
                try
                {
                    if (!_lastReading.Equals(null))
                    {
                    // A burst fires only once. The first exceeding pair raises _shakeCount to 1,
                    // the second fires the event and sets _shaking, and later exceeding pairs only
                    // count until a calm pair clears both fields.
                    if (!_shaking && CheckForShake(_lastReading, reading, ShakeThreshold) && _shakeCount >= 1)
                    {
                        _shaking = true;
                        _shakeCount = 0;
                        OnShakeDetected();

                    }
                    else if (CheckForShake(_lastReading, reading, ShakeThreshold))
                    {
                        _shakeCount++;
                    }
                    else if (!CheckForShake(_lastReading, reading, ShakeThreshold))
                    {
                        _shakeCount = 0;
                        _shaking=false;
                    }
                    }
                    _lastReading = reading;
                }
                catch
                {
                    
                    
                }
                
            }
        }

        private void OnShakeDetected()
        {

            var handler = ShakeDetectedHandler;
            if (handler != null)
            {
                handler.Invoke(this, EventArgs.Empty);
            }
        }
        private static bool CheckForShake(AccelerometerReading last, AccelerometerReading current, double threshold)
        {
            double deltaX = Math.Abs(last.Acceleration.X - current.Acceleration.X);
            double deltaY = Math.Abs(last.Acceleration.Y - current.Acceleration.Y);
            double deltaZ = Math.Abs(last.Acceleration.Z - current.Acceleration.Z);

            // True when at least two axes moved more than the threshold. With a threshold of 0.3,
            // deltas of 0.5, 0.4 and 0.1 give true, while 0.5, 0.1 and 0.1 give false.
            return (deltaX > threshold && deltaY > threshold) || (deltaX > threshold && deltaZ > threshold) || (deltaY > threshold && deltaZ > threshold);
        }
    }
}
