/*
 * Models a 22-cell shift register held in TextBoxes whose text is a bit value, with a single XOR
 * box for feedback. Each step shifts the cells toward index 21 and sets that box to cell 21 XOR
 * cell 20. NextStepInput loads cell 0 from the input box and writes the feedback XORed with a key
 * bit back into the input box. NextStepCycle loads cell 0 from the XOR box of the previous step.
 */
using System.Windows.Forms;
using System;

namespace ShiftRegisters
{
    public class TwentyTwoBitRegister
    {
        private TextBox[] array;
        private TextBox input;
        private TextBox firstMiddle;
        /// <summary>
        /// Last index; the array must hold at least 22 boxes.
        /// </summary>
        private int max = 21;
        public TwentyTwoBitRegister(TextBox[] array, TextBox input, TextBox firstMiddle)
        {
            this.array = array;
            this.input = input;
            this.firstMiddle = firstMiddle;
        }
        public int getStop()
        {
            // Cell 10 parsed as an int; this throws FormatException on empty or non-numeric text.
            return Convert.ToInt32(array[10].Text);
        }
        public int returnOutput()
        {
            return Convert.ToInt32(array[max].Text);
        }
        public void NextStepInput(int inputKey)
        {
            for (int i = max; i > 0; i--)
            {
                array[i].Text = array[i - 1].Text;
            }
            array[0].Text = input.Text;
            firstMiddle.Text = (Convert.ToInt32(array[max].Text) ^ Convert.ToInt32(array[max - 1].Text)).ToString();
            // Example: cells 21 and 20 both holding 1 give 0, and with inputKey 1 the input box
            // becomes 1.
            input.Text = (Convert.ToInt32(firstMiddle.Text) ^ inputKey).ToString();
        }
        public void NextStepCycle()
        {
            for (int i = max; i > 0; i--)
            {
                array[i].Text = array[i - 1].Text;
            }
            // Feedback computed before this shift becomes the new first cell.
            array[0].Text = firstMiddle.Text;
            firstMiddle.Text = (Convert.ToInt32(array[max].Text) ^ Convert.ToInt32(array[max-1].Text)).ToString();
        }
        public void hideInput()
        {
            input.Visible = false;
        }
        public void showInput()
        {
            input.Visible = true;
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
            // Only one XOR box exists here, so besides the cells only it and the input are
            // cleared.
            firstMiddle.Text = "0";
            input.Text = "0";
        }
        internal void allow()
        {
            for (int i = 0; i < max + 1; i++)
            {
                array[i].ReadOnly = false;
            }
            firstMiddle.ReadOnly = false;
            input.ReadOnly = false;
        }

        internal void deny()
        {
            for (int i = 0; i < max + 1; i++)
            {
                array[i].ReadOnly = true;
            }
            firstMiddle.ReadOnly = true;
            input.ReadOnly = true;
        }
    }
}
