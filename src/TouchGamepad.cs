using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace BelroBex
{
    // The on-screen pad of the phone build: a button is held while a touch is in its region.
    public class TouchGamepad
    {
        public bool Up;
        public bool Down;
        public bool Left;
        public bool Right;
        public bool Menu;
        public bool Confirm;
        public bool Cancel;

        // Regions in 80-pixel cells: the arrows at the lower left, Cancel and Confirm at the lower right, Menu at the top.
        public void Update()
        {
            int width = (int)Globals.ScreenSize.X;
            int height = (int)Globals.ScreenSize.Y;
            Up = Down = Left = Right = Menu = Confirm = Cancel = false;

            foreach (TouchLocation touch in TouchPanel.GetState())
            {
                if (touch.State == TouchLocationState.Pressed || touch.State == TouchLocationState.Moved)
                {
                    Point point = new Point((int)touch.Position.X, (int)touch.Position.Y);
                    Up |= new Rectangle(80, height - 240, 80, 80).Contains(point);
                    Left |= new Rectangle(0, height - 160, 80, 80).Contains(point);
                    Right |= new Rectangle(160, height - 160, 80, 80).Contains(point);
                    Down |= new Rectangle(80, height - 80, 80, 80).Contains(point);
                    Cancel |= new Rectangle(width - 160, height - 160, 80, 160).Contains(point);
                    Confirm |= new Rectangle(width - 80, height - 160, 80, 160).Contains(point);
                    Menu |= new Rectangle(width / 2 - 80, 0, 160, 80).Contains(point);
                }
            }
        }
    }
}
