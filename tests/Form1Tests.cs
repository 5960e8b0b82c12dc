/*
 * Drives Form1 through its controls as a user would, clicking buttons with PerformClick and
 * toggling Edit, and checks the cell boxes and output text. xUnit builds a new instance per test,
 * so each test gets its own shown form, which Dispose closes. Register geometry is written into
 * the test data: stop cells 8, 10 and 10, and the tap lists.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ShiftRegisters.Tests
{
    public class Form1Tests : IDisposable
    {
        private readonly Form1 form = new Form1();

        public Form1Tests()
        {
            // PerformClick raises Click only on a selectable button, which needs the form shown.
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private TextBox[] registerBoxes()
        {
            // Every text box except the key and output, so the input and middle boxes count as
            // well as the cells.
            return form.Controls.OfType<TextBox>().Where(b => b != form.key && b != form.output).ToArray();
        }

        /// <summary>
        /// Turns editing off again afterwards, leaving the boxes read-only as the other assertions
        /// expect.
        /// </summary>
        private void typeOne(TextBox[] array, int cell)
        {
            form.edit.Checked = true;
            array[cell].Text = "1";
            form.edit.Checked = false;
        }

        [Fact]
        public void StartsWithThreeRowsOfReadOnlyZeros()
        {
            Assert.Equal(new[] { 19, 22, 23 }, new[] { form.firstArray.Length, form.secondArray.Length, form.thirdArray.Length });
            Assert.All(registerBoxes(), b => Assert.True(b.Text == "0" && b.ReadOnly));
        }

        [Fact]
        public void KeyStepFeedsOneKeyBitAndStopsWhenTheKeyIsUsedUp()
        {
            form.key.Text = "10";
            form.keyStep.PerformClick();
            form.keyStep.PerformClick();
            Assert.Equal("", form.key.Text);
            Assert.Equal(new[] { "1", "1", "1" }, new[] { form.firstArray[0].Text, form.secondArray[0].Text, form.thirdArray[0].Text });

            string[] before = registerBoxes().Select(b => b.Text).ToArray();
            form.keyStep.PerformClick();
            Assert.Equal(before, registerBoxes().Select(b => b.Text).ToArray());
        }

        [Fact]
        public void ClockStepsOnlyTheMajorityAndOutputsTheXorOfTheTopCells()
        {
            TextBox[][] arrays = { form.firstArray, form.secondArray, form.thirdArray };
            int[] stops = { 8, 10, 10 };
            // In each pass the register at index odd keeps 0 in its stop cell while the other two
            // get 1, so the majority is 1 and odd must stay put. Its 1 at cell 5 would reveal any
            // shift. first[18] = 1 makes the expected output 1, since the other top cells are 0.
            // When odd is not 0, that 1 steps out of the first register, so the output must be
            // read before stepping.
            for (int odd = 0; odd < 3; odd++)
            {
                form.reset.PerformClick();
                typeOne(form.firstArray, 18);
                typeOne(arrays[odd], 5);
                for (int r = 0; r < 3; r++)
                {
                    if (r != odd)
                    {
                        typeOne(arrays[r], stops[r]);
                    }
                }
                string[] before = arrays[odd].Select(b => b.Text).ToArray();

                form.clock.PerformClick();

                Assert.Equal(before, arrays[odd].Select(b => b.Text).ToArray());
                for (int r = 0; r < 3; r++)
                {
                    if (r != odd)
                    {
                        // A stepped register moves its 1 from the stop cell to the next cell up,
                        // leaving the stop cell 0.
                        Assert.Equal(new[] { "0", "1" }, new[] { arrays[r][stops[r]].Text, arrays[r][stops[r] + 1].Text });
                    }
                }
                Assert.Equal("1", form.output.Text);
            }
        }

        [Fact]
        public void ClockFeedsEachTapIntoCellZero()
        {
            TextBox[][] arrays = { form.firstArray, form.secondArray, form.thirdArray };
            int[][] taps = { new[] { 18, 17, 16, 13 }, new[] { 21, 20 }, new[] { 22, 21, 20, 7 } };
            for (int r = 0; r < 3; r++)
            {
                foreach (int tap in taps[r])
                {
                    // No tap-1 position is 8 or 10, so every stop stays 0 and all three registers
                    // step on both clocks.
                    form.reset.PerformClick();
                    // One clock shifts the 1 onto the tap, the next brings the feedback in.
                    typeOne(arrays[r], tap - 1);
                    form.clock.PerformClick();
                    form.clock.PerformClick();
                    Assert.True(arrays[r][0].Text == "1", "register " + (r + 1) + ", tap " + tap);
                }
            }
        }

        [Fact]
        public void ResetZeroesEveryBoxAndClearsTheOutput()
        {
            // Test pattern and one clock leave nonzero cells and output for reset to clear.
            form.testPattern.PerformClick();
            form.clock.PerformClick();
            form.reset.PerformClick();
            Assert.All(registerBoxes(), b => Assert.Equal("0", b.Text));
            Assert.Equal("", form.output.Text);
        }

        [Fact]
        public void TestPatternShowsEachIndex()
        {
            form.testPattern.PerformClick();
            foreach (TextBox[] array in new[] { form.firstArray, form.secondArray, form.thirdArray })
            {
                Assert.Equal(Enumerable.Range(0, array.Length).Select(i => i.ToString()), array.Select(b => b.Text));
            }
        }

        [Fact]
        public void EditMakesTheBoxesWritableUntilUnchecked()
        {
            form.edit.Checked = true;
            Assert.All(registerBoxes(), b => Assert.False(b.ReadOnly));
            form.edit.Checked = false;
            Assert.All(registerBoxes(), b => Assert.True(b.ReadOnly));
        }

        [Fact]
        public void ClockHidesTheInputBoxesAndKeyStepOrResetShowsThem()
        {
            TextBox[] inputs = { form.firstInput, form.secondInput, form.thirdInput };
            // Clock hides the inputs even from the all-zero start.
            form.clock.PerformClick();
            Assert.All(inputs, b => Assert.False(b.Visible));
            form.key.Text = "1";
            form.keyStep.PerformClick();
            Assert.All(inputs, b => Assert.True(b.Visible));
            form.clock.PerformClick();
            form.reset.PerformClick();
            Assert.All(inputs, b => Assert.True(b.Visible));
        }
    }
}
