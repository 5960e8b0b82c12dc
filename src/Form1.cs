/*
 * Builds a window that shows three bit registers of 19, 22 and 23 cells as rows of text boxes, and
 * drives them from five controls. The form only lays out boxes and hands them to the register
 * objects. Each handler applies the same call to every register, except that Clock steps only some
 * of them. Key step feeds one key digit into every register. Clock steps the registers whose stop
 * bits agree with the majority and appends one output bit. Reset zeroes everything, Test fills the
 * cells with their indices, and Edit toggles whether the boxes accept typing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ShiftRegisters
{
    /// <summary>
    /// One row of cell boxes per register, cell 0 on the left with the input box before it and
    /// the middle boxes under the taps they mix in.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// One box per cell, indexed from 0 at the left; the lengths 19, 22 and 23 come from the
        /// row calls in the constructor.
        /// </summary>
        internal TextBox[] firstArray;
        internal TextBox[] secondArray;
        internal TextBox[] thirdArray;
        internal TextBox firstInput;
        internal TextBox secondInput;
        internal TextBox thirdInput;
        internal TextBox key = new TextBox();
        internal Button keyStep = new Button();
        internal Button clock = new Button();
        internal Button reset = new Button();
        internal Button testPattern = new Button();
        internal CheckBox edit = new CheckBox();
        internal TextBox output = new TextBox();
        /// <summary>
        /// Created in the constructor from the boxes above; the handlers change cell boxes only
        /// through these objects.
        /// </summary>
        private NineteenBitRegister first;
        private TwentyTwoBitRegister second;
        private TwentyThreeBitRegister third;

        public Form1()
        {
            Text = "ShiftRegisters";
            ClientSize = new Size(720, 270);
            firstArray = row(19, 10);
            firstInput = box(10, 10);
            // The three extra boxes sit 26 pixels below the row, under cells 17, 16 and 13. The
            // tests feed taps at 18, 17, 16 and 13, so the top cell's tap has no box of its own.
            first = new NineteenBitRegister(firstArray, firstInput, box(cellLeft(17), 36), box(cellLeft(16), 36), box(cellLeft(13), 36));
            secondArray = row(22, 76);
            secondInput = box(10, 76);
            // Only one middle box, under cell 20; the tests use taps 21 and 20.
            second = new TwentyTwoBitRegister(secondArray, secondInput, box(cellLeft(20), 102));
            thirdArray = row(23, 142);
            thirdInput = box(10, 142);
            // Boxes under cells 21, 20 and 7; the tests use taps 22, 21, 20 and 7.
            third = new TwentyThreeBitRegister(thirdArray, thirdInput, box(cellLeft(21), 168), box(cellLeft(20), 168), box(cellLeft(7), 168));

            place(key, "", 10, 207, 200);
            place(keyStep, "Key step", 220, 205, 75);
            place(clock, "Clock", 305, 205, 75);
            place(reset, "Reset", 390, 205, 75);
            place(testPattern, "Test", 475, 205, 75);
            place(edit, "Edit", 560, 205, 75);
            place(output, "", 10, 240, 700);
            // The bit stream only grows through clock_Click and is cleared by reset_Click.
            output.ReadOnly = true;
            keyStep.Click += keyStep_Click;
            clock.Click += clock_Click;
            reset.Click += reset_Click;
            testPattern.Click += testPattern_Click;
            edit.CheckedChanged += edit_CheckedChanged;

            // Zeroing and then denying leaves every register box showing 0 and read-only at start.
            first.resetZero();
            second.resetZero();
            third.resetZero();
            first.deny();
            second.deny();
            third.deny();
        }

        /// <summary>
        /// Cells and middle boxes share this x, so a middle box lines up with the cell it names.
        /// Cell 0 is at 50 and cell 22 at 666, which with width 24 ends at 690, inside the 720-wide
        /// client.
        /// </summary>
        private static int cellLeft(int i)
        {
            return 50 + i * 28;
        }

        private void place(Control control, string text, int left, int top, int width)
        {
            control.Text = text;
            control.Left = left;
            control.Top = top;
            control.Width = width;
            Controls.Add(control);
        }

        private TextBox box(int left, int top)
        {
            TextBox box = new TextBox();
            place(box, "", left, top, 24);
            return box;
        }

        private TextBox[] row(int count, int top)
        {
            TextBox[] array = new TextBox[count];
            for (int i = 0; i < count; i++)
            {
                array[i] = box(cellLeft(i), top);
            }
            return array;
        }

        private void keyStep_Click(object sender, EventArgs e)
        {
            // An empty key leaves every box unchanged.
            if (key.Text.Length == 0)
            {
                return;
            }
            // For key "10" the first click feeds 1 and leaves "0". A non-digit first character
            // makes Convert.ToInt32 throw FormatException.
            int bit = Convert.ToInt32(key.Text.Substring(0, 1));
            key.Text = key.Text.Substring(1);
            first.showInput();
            second.showInput();
            third.showInput();
            first.NextStepInput(bit);
            second.NextStepInput(bit);
            third.NextStepInput(bit);
        }

        private void clock_Click(object sender, EventArgs e)
        {
            // Input boxes are hidden for clocking; keyStep_Click and reset_Click show them again.
            first.hideInput();
            second.hideInput();
            third.hideInput();
            int firstStop = first.getStop();
            int secondStop = second.getStop();
            int thirdStop = third.getStop();
            // If the first stop matches either other, it is the majority; otherwise, for
            // single-bit stops, the second and third must match. Example: stops 0, 1, 1 give 1.
            int majority = firstStop == secondStop || firstStop == thirdStop ? firstStop : secondStop;
            // Index max drops out on the step, so the output is read before any register moves.
            output.Text += (first.returnOutput() ^ second.returnOutput() ^ third.returnOutput()).ToString();
            // With single-bit stops at least two registers match, so two or three step on each
            // clock.
            if (firstStop == majority)
            {
                first.NextStepCycle();
            }
            if (secondStop == majority)
            {
                second.NextStepCycle();
            }
            if (thirdStop == majority)
            {
                third.NextStepCycle();
            }
        }

        private void reset_Click(object sender, EventArgs e)
        {
            first.resetZero();
            second.resetZero();
            third.resetZero();
            // Clears the accumulated bit stream along with the cells.
            output.Text = "";
            first.showInput();
            second.showInput();
            third.showInput();
        }

        private void testPattern_Click(object sender, EventArgs e)
        {
            first.test();
            second.test();
            third.test();
        }

        private void edit_CheckedChanged(object sender, EventArgs e)
        {
            if (edit.Checked)
            {
                first.allow();
                second.allow();
                third.allow();
            }
            else
            {
                first.deny();
                second.deny();
                third.deny();
            }
        }
    }
}
