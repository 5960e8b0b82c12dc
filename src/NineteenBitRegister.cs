/*
 * Models a 19-cell shift register whose cells are TextBoxes holding bit values as text, so the
 * form's controls are the register's only state. NextStepInput shifts every cell one place toward
 * index 18 and loads the input box into cell 0. It then recomputes three chained XOR boxes from
 * cells 18, 17, 16 and 13, and writes that feedback XORed with a key bit back into the input box
 * for the next call. NextStepCycle shifts the same way but loads cell 0 from the third XOR box
 * left by the previous step. resetZero, test, allow and deny set or lock all the boxes together.
 */
using System.Windows.Forms;
using System;

namespace ShiftRegisters
{
    public class NineteenBitRegister
    {
        /// <summary>
        /// Cells 0 to max; the array needs at least 19 boxes, since every loop indexes up to max.
        /// </summary>
        private TextBox[] array;
        private TextBox input;
        private TextBox firstMiddle;
        private TextBox secondMiddle;
        private TextBox thirdMiddle;
        /// <summary>
        /// Index of the last cell; both returnOutput and the first feedback tap read it.
        /// </summary>
        private int max = 18;
        public NineteenBitRegister(TextBox[] array, TextBox input, TextBox firstMiddle, TextBox secondMiddle, TextBox thirdMiddle)
        {
            this.array = array;
            this.input = input;
            this.firstMiddle = firstMiddle;
            this.secondMiddle = secondMiddle;
            this.thirdMiddle = thirdMiddle;
        }
        public int getStop()
        {
            // Cell 8 is read as an int; Convert.ToInt32 throws FormatException if the box holds
            // empty or non-numeric text.
            return Convert.ToInt32(array[8].Text);
        }
        public void hideInput()
        {
            input.Visible = false;
        }
        public void showInput()
        {
            input.Visible = true;
        }
        public int returnOutput()
        {
            return Convert.ToInt32(array[max].Text);
        }
        public void NextStepInput(int inputKey)
        {
            // Walks downward so each cell copies its neighbour before that neighbour is
            // overwritten.
            for (int i = max; i > 0; i--)
            {
                array[i].Text = array[i - 1].Text;
            }
            array[0].Text = input.Text; 
            // Example: cells 18, 17, 16 and 13 holding 1, 0, 1 and 1 give 1, then 0, then 1 in the
            // three boxes, and with inputKey 0 the input box becomes 1.
            firstMiddle.Text = (Convert.ToInt32(array[max].Text) ^ Convert.ToInt32(array[max - 1].Text)).ToString();
            secondMiddle.Text = (Convert.ToInt32(array[max-2].Text) ^ Convert.ToInt32(firstMiddle.Text)).ToString();
            thirdMiddle.Text = (Convert.ToInt32(secondMiddle.Text) ^ Convert.ToInt32(array[max-5].Text)).ToString();
            input.Text = (Convert.ToInt32(thirdMiddle.Text) ^ inputKey).ToString();
        }
        public void NextStepCycle() 
        {
            for (int i = max; i > 0; i--)
            {
                array[i].Text = array[i - 1].Text;
            }
            array[0].Text = thirdMiddle.Text;
            firstMiddle.Text = (Convert.ToInt32(array[max].Text) ^ Convert.ToInt32(array[max-1].Text)).ToString();
            secondMiddle.Text = (Convert.ToInt32(array[max - 2].Text) ^ Convert.ToInt32(firstMiddle.Text)).ToString();
            thirdMiddle.Text = (Convert.ToInt32(secondMiddle.Text) ^ Convert.ToInt32(array[max - 5].Text)).ToString();
        }
        public void test()
        {
            bool Force = true;
            for (int i = 0; Force; i++)
            {
                if (i > max)
                {
                    Force = false;
                    break;
                }
                array[i].Text = i.ToString();
                input.Text = "0";
            }
        }
        public void resetZero()
        {
            bool Force = true;
            for (int i = 0; Force; i++)
            {
                if (i > max)
                {
                    Force = false;
                    break;
                }
                array[i].Text = "0";
            }
            firstMiddle.Text = "0";
            secondMiddle.Text = "0";
            thirdMiddle.Text = "0";
            input.Text = "0";
        }

        internal void allow()
        {
            for (int i = 0; i < max + 1; i++)
            {
                array[i].ReadOnly = false;
            }
            firstMiddle.ReadOnly = false;
            secondMiddle.ReadOnly = false;
            thirdMiddle.ReadOnly = false;
            input.ReadOnly = false;
        }

        internal void deny()
        {
            for (int i = 0; i < max + 1; i++)
            {
                array[i].ReadOnly = true;
            }
            firstMiddle.ReadOnly = true;
            secondMiddle.ReadOnly = true;
            thirdMiddle.ReadOnly = true;
            input.ReadOnly = true;
        }
    }
}
