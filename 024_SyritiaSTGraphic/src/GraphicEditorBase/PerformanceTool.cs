/*
 * Times code sections with the Windows performance counter through process-wide static state.
 * Start reads the counter frequency and the start count, Step appends a labelled count, and Stop
 * appends a final count and reports each entry in seconds since start. stepsText and stepsTick are
 * parallel lists filled together, so Start must run before Step or Stop record anything. Short
 * reports appear in a message box; longer ones go to a text file.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace Syritia.ST.Graphic.GraphicEditorBase
{
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    internal sealed class PerformanceTool
    {
        private static long startTicks;
        private static int durationTicks;
        private static string description = "Duration: ";
        private static bool started;

        private static long stepTicks;
        private static List<long> stepsTick;
        private static List<string> stepsText;

        private static long frequenz;


        public static string Description
        {
            get 
            {
                return PerformanceTool.description; 
            }
            set 
            {
                description = value; 
            }
        }

        public static void Reset()
        {
            durationTicks = 0;
        }

        public static void Start()
        {
            PerformanceTool.started = true;

			// A zero return means the frequency could not be read; this is raised as a
			// Win32Exception before any list is created.
			if (NativeMethods.QueryPerformanceFrequency(ref frequenz) == 0) 
			{ 
				throw new System.ComponentModel.Win32Exception(); 
			}

            PerformanceTool.stepsText = new List<string>();
            PerformanceTool.stepsTick = new List<long>();

            // Entry 0 of both lists is the start; each later index pairs a text with the count
            // taken alongside it.
            PerformanceTool.stepsText.Add("Started at: 0");

            // Sleep(0) gives up the rest of the time slice just before the start count is read.
            System.Threading.Thread.Sleep(0);
            NativeMethods.QueryPerformanceCounter(ref startTicks);
            PerformanceTool.stepsTick.Add(startTicks);
        }

        public static void Step(string text)
        {
            // Calls before the first Start are ignored, since the lists do not exist yet.
            if (PerformanceTool.started)
            {
                PerformanceTool.stepsText.Add("\t" + text);

                NativeMethods.QueryPerformanceCounter(ref stepTicks);
                PerformanceTool.stepsTick.Add(stepTicks);
            }
        }

        [SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
        public static void Stop()
        {
            if (PerformanceTool.started)
            {
                NativeMethods.QueryPerformanceCounter(ref stepTicks);
                PerformanceTool.stepsTick.Add(stepTicks);

                PerformanceTool.stepsText.Add("Stop at: " + durationTicks);

                string output = string.Empty;
                int i = 0;
                // Index 0 prints as the start line and the last index, added just above, prints as
                // the finish; entries in between show their offset in seconds. A count 25,000,000
                // past start at 10,000,000 per second prints 2.5 [s].
                for (i = 0; i < stepsText.Count; i++)
                {
                    if (i == 0)
                    {
                        output += "Startet at: 0 [s]\n";
                        continue;
                    }
                    else if (i == stepsText.Count - 1)
                    {
                        output += " Finished at: " + (double)(PerformanceTool.stepsTick[i] - startTicks) / (double)frequenz + " [s]";
                    }
                    else
                    {
                        output += " Step " + i + " \tat:" + (double)(PerformanceTool.stepsTick[i] - startTicks) / (double)frequenz + " [s]";
                        if (!string.IsNullOrEmpty(stepsText[i]))
                        {
                            output += "\nDescription:" + stepsText[i];
                        }
                    }
                }

                // After the loop, i equals the entry count, which is the number of steps plus two.
                // Under 50 the report is shown; otherwise it goes to a fixed file that
                // FileMode.Create overwrites each time.
                if (i < 50)
                {
                    MessageBox.Show(output, "Chronometry");
                }
                else
                {
                    if (!System.IO.Directory.Exists(@"c:\SafeConfCheck"))
                    {
                        System.IO.Directory.CreateDirectory(@"c:\SafeConfCheck");
                    }
                    using (System.IO.Stream fs = new System.IO.FileStream(@"c:\SafeConfCheck\Chronometry.txt", System.IO.FileMode.Create))
                    {
                        using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs))
                        {
                            sw.Write(output);
                        }
                    }
                }
            }
        }
    }
}
