/*
 * Merges gamepad, keyboard and on-screen touch input into one set of static button flags, which
 * Update rebuilds each frame. Update first clears every flag and then polls only when input is not
 * suspended and the fader is not fading out, so during those frames every button reads as
 * released. Held state comes from the plain flags. The Once_ methods turn a hold into a single
 * true per press, using HasBeenPressed latches that only the poll clears on release.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BelroBex
{
    static class InputManager
    {
        /// <summary>
        /// True while the button is held this frame; each Update rebuilds these flags from scratch.
        /// </summary>
        public static bool Up;
        public static bool Down;
        public static bool Left;
        public static bool Right;
        public static bool Select;
        public static bool Start;
        public static bool Confirm;
        public static bool Cancel;
        /// <summary>
        /// These are named after gamepad buttons; Update shows the keyboard key that each one
        /// reads.
        /// </summary>
        public static bool Y;
        public static bool X;
        public static bool LB;
        public static bool RB;

        /// <summary>
        /// Fader sets this during fades; while it is true, Update leaves every held flag false.
        /// </summary>
        public static bool inputSuspended = false;

        /// <summary>
        /// The matching Once_ method latches this on its first call during a press, and Update
        /// clears it only when it sees the button released. Clear does not touch these latches, so
        /// a press held through a suspension still counts as used when polling resumes.
        /// </summary>
        public static bool Up_HasBeenPressed;
        public static bool Down_HasBeenPressed;
        public static bool Left_HasBeenPressed;
        public static bool Right_HasBeenPressed;
        public static bool Select_HasBeenPressed;
        public static bool Start_HasBeenPressed;
        public static bool Confirm_HasBeenPressed;
        public static bool Cancel_HasBeenPressed;
        public static bool Y_HasBeenPressed;
        public static bool X_HasBeenPressed;
        public static bool LB_HasBeenPressed;
        public static bool RB_HasBeenPressed;

        /// <summary>
        /// Its Update runs on every call to InputManager.Update, before the suspension check.
        /// </summary>
        public static TouchGamepad touchGamepad = new TouchGamepad();

        /// <summary>
        /// Resets only the held flags. Fader calls this on each fade step that leaves AlphaValue
        /// below 255.
        /// </summary>
        public static void Clear()
        {
            Up=false;
            Down = false;
            Left = false;
            Right = false;
            Select = false;
            Start = false;
            Confirm = false;
            Cancel = false;
            Y = false;
            X = false;
            LB = false;
            RB = false;
        }

        /// <summary>
        /// Edge detection: holding Z for three frames gives true on the first call, false on the
        /// next two, and true again only after a frame in which Confirm was seen released. If
        /// nothing calls this method during a press, the latch stays unset.
        /// </summary>
        public static bool Once_Confirm()
        {
            if (Confirm==true && Confirm_HasBeenPressed==false)
            {
                Confirm_HasBeenPressed = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Every Once_ method below uses the same latch pattern as Once_Confirm.
        /// </summary>
        public static bool Once_Cancel()
        {
            if (Cancel == true && Cancel_HasBeenPressed == false)
            {
                Cancel_HasBeenPressed = true;
                return true;
            }
            return false;
        }

        public static bool Once_X()
        {
            if (X == true && X_HasBeenPressed == false)
            {
                X_HasBeenPressed = true;
                return true;
            }
            return false;
        }

        public static bool Once_Y()
        {
            if (Y == true && Y_HasBeenPressed == false)
            {
                Y_HasBeenPressed = true;
                return true;
            }
            return false;
        }

        public static bool Once_LB()
        {
            if (LB == true && LB_HasBeenPressed == false)
            {
                LB_HasBeenPressed = true;
                return true;
            }
            return false;
        }

        public static bool Once_RB()
        {
            if (RB == true && RB_HasBeenPressed == false)
            {
                RB_HasBeenPressed = true;
                return true;
            }
            return false;
        }

        public static bool Once_Start()
        {
            if (Start == true && Start_HasBeenPressed == false)
            {
                Start_HasBeenPressed = true;
                return true;
            }
            return false;
        }

        public static bool Once_Select()
        {
            if (Select == true && Select_HasBeenPressed == false)
            {
                Select_HasBeenPressed = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// MenuSet.Update uses Once_Up and Once_Down, so holding a direction moves the cursor one
        /// row per press, not one row per frame.
        /// </summary>
        public static bool Once_Up()
        {
            if (Up == true && Up_HasBeenPressed == false)
            {
                Up_HasBeenPressed = true;
                return true;
            }
            return false;
        }

        public static bool Once_Down()
        {
            if (Down == true && Down_HasBeenPressed == false)
            {
                Down_HasBeenPressed = true;
                return true;
            }
            return false;
        }

        public static bool Once_Left()
        {
            if (Left == true && Left_HasBeenPressed == false)
            {
                Left_HasBeenPressed = true;
                return true;
            }
            return false;
        }

        public static bool Once_Right()
        {
            if (Right == true && Right_HasBeenPressed == false)
            {
                Right_HasBeenPressed = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each button's flag is the OR of a gamepad button, a keyboard key and, for most buttons,
        /// a touch control. All of these read player one.
        /// </summary>
        public static void Update()
        {
            Clear();
            touchGamepad.Update();

            // Only IsFading is checked here. Fader sets it to false during a fade-in, so during
            // that phase input is blocked by inputSuspended alone.
            if (inputSuspended == false && ScreenManager.faderScreen.IsFading==false)
            {
                // Up reads the D-pad up, the Up arrow key or touch Up.
                if (GamePad.GetState(PlayerIndex.One).DPad.Up == ButtonState.Pressed || Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Up) == true || touchGamepad.Up == true)
                {
                    Up = true;
                }
                else
                {
                    // The else branch is the only place where a release clears the latch; a button
                    // held across frames keeps its latch set.
                    Up = false;
                    Up_HasBeenPressed = false;
                }

                if (GamePad.GetState(PlayerIndex.One).DPad.Down == ButtonState.Pressed || Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Down) == true || touchGamepad.Down == true)
                {
                    Down = true;
                }
                else
                {
                    Down = false;
                    Down_HasBeenPressed = false;
                }

                if (GamePad.GetState(PlayerIndex.One).DPad.Left == ButtonState.Pressed || Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Left) == true || touchGamepad.Left == true)
                {
                    Left = true;
                }
                else
                {
                    Left = false;
                    Left_HasBeenPressed = false;
                }

                if (GamePad.GetState(PlayerIndex.One).DPad.Right == ButtonState.Pressed || Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Right) == true || touchGamepad.Right == true)
                {
                    Right = true;
                }
                else
                {
                    Right = false;
                    Right_HasBeenPressed = false;
                }

                // Select has no touch control: it reads only gamepad Back or Right Shift.
                if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed || Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.RightShift) == true)
                {
                    Select = true;
                }
                else
                {
                    Select = false;
                    Select_HasBeenPressed = false;
                }

                // Start also responds to the touch Menu control.
                if (GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed || Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Enter) == true || touchGamepad.Menu == true)
                {
                    Start = true;
                }
                else
                {
                    Start = false;
                    Start_HasBeenPressed = false;
                }

                // Y maps to keyboard A, X to keyboard S, LB to Q and RB to W; none of these four
                // has a touch control.
                if (GamePad.GetState(PlayerIndex.One).Buttons.Y == ButtonState.Pressed || Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.A) == true)
                {
                    Y = true;
                }
                else
                {
                    Y = false;
                    Y_HasBeenPressed = false;
                }

                if (GamePad.GetState(PlayerIndex.One).Buttons.X == ButtonState.Pressed || Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.S) == true)
                {
                    X = true;
                }
                else
                {
                    X = false;
                    X_HasBeenPressed = false;
                }

                if (GamePad.GetState(PlayerIndex.One).Buttons.LeftShoulder == ButtonState.Pressed || Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Q) == true)
                {
                    LB = true;
                }
                else
                {
                    LB = false;
                    LB_HasBeenPressed = false;
                }

                if (GamePad.GetState(PlayerIndex.One).Buttons.RightShoulder == ButtonState.Pressed || Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.W) == true)
                {
                    RB = true;
                }
                else
                {
                    RB = false;
                    RB_HasBeenPressed = false;
                }
                // Confirm reads the same gamepad X button as the X flag above, so pressing that
                // button sets both flags; on the keyboard, Confirm is Z.
                if (GamePad.GetState(PlayerIndex.One).Buttons.X == ButtonState.Pressed || Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Z) == true || touchGamepad.Confirm == true)
                {
                    Confirm = true;
                }
                else
                {
                    Confirm = false;
                    Confirm_HasBeenPressed = false;
                }

                // Cancel reads gamepad A, keyboard X or touch Cancel.
                if (GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed || Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.X) == true || touchGamepad.Cancel == true)
                {
                    Cancel = true;
                }
                else
                {
                    Cancel = false;
                    Cancel_HasBeenPressed = false;
                }
            }
        }
    }
}
