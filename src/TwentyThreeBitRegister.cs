/*
 * Models a 23-cell shift register kept entirely in TextBoxes that hold bit values as text. Each
 * step shifts the cells toward index 22 and then rebuilds three chained XOR boxes from cells 22,
 * 21, 20 and 7. NextStepInput feeds the input box into cell 0 and leaves the feedback XORed with a
 * key bit in the input box. NextStepCycle instead feeds cell 0 from the third XOR box of the
 * previous step. Every box read needs numeric text before a step, as after resetZero, or
 * Convert.ToInt32 throws.
 */
using System.Windows.Forms;
using System;

namespace ShiftRegisters
{
    public class TwentyThreeBitRegister
    {
        private TextBox[] array;
        private TextBox input;
        private TextBox firstMiddle;
        private TextBox secondMiddle;
        private TextBox thirdMiddle;
        /// <summary>
        /// Last index; the array must hold at least 23 boxes.
        /// </summary>
        private int max = 22;
        public TwentyThreeBitRegister(TextBox[] array, TextBox input, TextBox firstMiddle, TextBox secondMiddle, TextBox thirdMiddle)
        {
            this.array = array;
            this.input = input;
            this.firstMiddle = firstMiddle;
            this.secondMiddle = secondMiddle;
            this.thirdMiddle = thirdMiddle;
        }
        public int getStop()
        {
            // Cell 10 parsed as an int; it is not one of the feedback taps.
            return Convert.ToInt32(array[10].Text);
        }
        public int returnOutput()
        {
            return Convert.ToInt32(array[max].Text);
        }
        public void test()
        {
            bool Force = true;
            // The loop ends through the break once i passes max, so cells 0 to 22 each get their
            // own index as text.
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
        public void NextStepInput(int inputKey)
        {
            // Runs from the top down so no cell is overwritten before it is copied.
            for (int i = max; i > 0; i--)
            {
                array[i].Text = array[i - 1].Text;
            }
            array[0].Text = input.Text;
            firstMiddle.Text = (Convert.ToInt32(array[max].Text) ^ Convert.ToInt32(array[max - 1].Text)).ToString();
            secondMiddle.Text = (Convert.ToInt32(firstMiddle.Text) ^ Convert.ToInt32(array[max - 2].Text)).ToString();
            // Cell 7 is a fixed index rather than an offset from max. Example: cells 22, 21, 20
            // and 7 holding 1, 1, 0 and 1 give 0, then 0, then 1.
            thirdMiddle.Text = (Convert.ToInt32(secondMiddle.Text) ^ Convert.ToInt32(array[7].Text)).ToString();
            input.Text = (Convert.ToInt32(thirdMiddle.Text) ^ inputKey).ToString();
        }
        public void NextStepCycle()
        {
            for (int i = max; i > 0; i--)
            {
                array[i].Text = array[i - 1].Text;
            }
            // Uses the feedback computed on the previous call, that is, from the register as it
            // stood before this shift.
            array[0].Text = thirdMiddle.Text;
            firstMiddle.Text = (Convert.ToInt32(array[max].Text) ^ Convert.ToInt32(array[max-1].Text)).ToString();            
            secondMiddle.Text = (Convert.ToInt32(firstMiddle.Text) ^ Convert.ToInt32(array[max - 2].Text)).ToString();
            thirdMiddle.Text = (Convert.ToInt32(secondMiddle.Text) ^ Convert.ToInt32(array[7].Text)).ToString();
        }
        public void hideInput()
        {
            input.Visible = false;
        }
        public void showInput()
        {
            input.Visible = true;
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
            for (int i = 0; i < max+1; i++)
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
