/*
 * Turns raw axis readings from the D-pad, the two triggers and the left stick into one-shot press
 * events. Every method reads its axis with Input.GetAxisRaw and compares it with the last value
 * stored in its own static field. It then stores the new reading and returns true only on the call
 * where the reading has just become exactly 1 or -1. Since each direction keeps its own field, Up
 * and Down can both poll the same axis without taking each other's edges. Each method must be
 * called every frame: skipping the frame where the axis is released leaves the old full value
 * stored, so the next press returns false. A second call in the same frame also returns false.
 */
using UnityEngine;

//                  D-Pad
//   Left            Up            Right            Down            Center
// Axis           Axis                              Axis
// X-Pos 1 -1     Y-Pos -1 1
// X-Neg -1 1     Y-Neg 1 -1
public static class Axis
{
    public static class Dpad
    {
        /// <summary>
        /// One stored reading per direction, not per axis; each field is written only by its own
        /// method.
        /// </summary>
        public static float lastYpos = 0, lastYneg = 0, lastXpos = 0, lastXneg = 0;

        public static bool Up()
        {
            bool axisInUse = false;
            float axis = Input.GetAxisRaw("DPAD Vertical");
            // Example: readings 0, 1, 1, 0, 1 on successive frames give false, true, false, false,
            // true. The test is exact equality, so a reading that stops short of 1 never fires.
            if (lastYpos != axis && axis == 1)
            {
                axisInUse = true;
            }
            lastYpos = axis;
            return axisInUse;
        }

        public static bool Down()
        {
            bool axisInUse = false;
            float axis = Input.GetAxisRaw("DPAD Vertical");
            if (lastYneg != axis && axis == -1)
            {
                axisInUse = true;
            }
            lastYneg = axis;
            return axisInUse;
        }

        public static bool Right()
        {
            bool axisInUse = false;
            float axis = Input.GetAxisRaw("DPAD Horizontal");
            if (lastXpos != axis && axis == 1)
            {
                axisInUse = true;
            }
            lastXpos = axis;
            return axisInUse;
        }

        public static bool Left()
        {
            bool axisInUse = false;
            float axis = Input.GetAxisRaw("DPAD Horizontal");
            if (lastXneg != axis && axis == -1)
            {
                axisInUse = true;
            }
            lastXneg = axis;
            return axisInUse;
        }
    }

    public static class RT
    {
        /// <summary>
        /// Press and Cancel read the same "RT" axis but each keeps its own last value, so both can
        /// be polled in the same frame.
        /// </summary>
        public static float lastRTpos = 0, lastRTneg = 0;
        public static bool Press()
        {
            bool axisInUse = false;
            float axis = Input.GetAxisRaw("RT");
            // Fires only on the change to exactly 1; while the trigger is held at 1, later calls
            // return false.
            if (lastRTpos != axis)
            {
                if(axis == 1)
                {
                    axisInUse = true;
                }
            }
            lastRTpos = axis;
            return axisInUse;
        }

        public static bool Cancel()
        {
            bool axisInUse = false;
            float axis = Input.GetAxisRaw("RT");
            if (lastRTneg != axis)
            {
                // Same edge test at the negative end of the same axis.
                if (axis == -1)
                {
                    axisInUse = true;
                }
            }
            lastRTneg = axis;
            return axisInUse;
        }
    }

    public static class LT
    {
        /// <summary>
        /// Same pattern as RT, on the "LT" axis.
        /// </summary>
        public static float lastLTpos = 0, lastLTneg = 0;
        public static bool Press()
        {
            bool axisInUse = false;
            float axis = Input.GetAxisRaw("LT");
            if (lastLTpos != axis)
            {
                if (axis == 1)
                {
                    axisInUse = true;
                }
            }
            lastLTpos = axis;
            return axisInUse;
        }

        public static bool Cancel()
        {
            bool axisInUse = false;
            float axis = Input.GetAxisRaw("LT");
            if (lastLTneg != axis)
            {
                if (axis == -1)
                {
                    axisInUse = true;
                }
            }
            lastLTneg = axis;
            return axisInUse;
        }
    }

    public static class LeftStick
    {
        /// <summary>
        /// Same edge detection as Dpad, but on the "Vertical" and "Horizontal" axes; the stick must
        /// reach full deflection, because a partial push reads below 1 and fires nothing.
        /// </summary>
        public static float lastYpos = 0, lastYneg = 0, lastXpos = 0, lastXneg = 0;

        public static bool Up()
        {
            bool axisInUse = false;
            float axis = Input.GetAxisRaw("Vertical");
            if (lastYpos != axis && axis == 1)
            {
                axisInUse = true;
            }
            lastYpos = axis;
            return axisInUse;
        }

        public static bool Down()
        {
            bool axisInUse = false;
            float axis = Input.GetAxisRaw("Vertical");
            if (lastYneg != axis && axis == -1)
            {
                axisInUse = true;
            }
            lastYneg = axis;
            return axisInUse;
        }

        public static bool Right()
        {
            bool axisInUse = false;
            float axis = Input.GetAxisRaw("Horizontal");
            if (lastXpos != axis && axis == 1)
            {
                axisInUse = true;
            }
            lastXpos = axis;
            return axisInUse;
        }

        public static bool Left()
        {
            bool axisInUse = false;
            float axis = Input.GetAxisRaw("Horizontal");
            if (lastXneg != axis && axis == -1)
            {
                axisInUse = true;
            }
            lastXneg = axis;
            return axisInUse;
        }
    }
}
