using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Syritia.Utilities
{
    /// <summary>
    /// Challenge and response pair. Each read of Question builds a new challenge from the tick
    /// count, and VerifyAnswer checks only against the answer for the most recent read.
    /// </summary>
    public class Authenticator
    {
        public Authenticator()
        {
            question = string.Empty;
            answer = string.Empty;
        }

        /* Get method for question */

        public String Question
        {
            get
            {
                String question = String.Empty;
                // Both steps run again on every read, so reading Question a second time
                // invalidates the answer to the first.
                if (this.createQuestion() && this.createAnswer())
                {
                    question = this.question;
                }

                return (question);
            }
        }

        /* Verifies answer of user with correct answer and returns true if
           this was successful, otherwise false is returned */

        public bool VerifyAnswer(String answer)
        {
            bool retVal = false;
            // The comparison is ordinal, so case and culture matter: "arstu" does not match
            // "ARSTU".
            if (String.Compare(this.answer, answer, StringComparison.Ordinal) == 0)
            {
                retVal = true;
            }
            return (retVal);
        }

        private bool createQuestion()
        {
            /*  Question is built from GetTickCount returning a value in ms from system start. The timer value
                is converted to its hex string format and modified for the output of the question to the user */

            bool retVal = true;
            question = String.Empty;
            // X8 always gives eight hex digits. GetTickCount wraps to zero after about 49.7 days
            // of uptime.
            string intermediateQuestion = GetTickCount().ToString("X8", CultureInfo.InvariantCulture);
            char[] tempStr = intermediateQuestion.ToCharArray();
            for (int i = 0; i < tempStr.Length; i++)
            {
                // Shifts '0'-'9' to 'A'-'J' and 'A'-'F' to 'R'-'W', so tick 0x0000ABCD becomes
                // "AAAARSTU".
                tempStr[i] = (char)(tempStr[i] + INCVALUE);
            }
            question = new string(tempStr);

            return (retVal);
        }

        private bool createAnswer()
        {
            /*  To create answer to the question it is necessary to reverse the user input modification to retrieve
            *  the tick count value from the user displayed question. After this is done the operations with the
            *  tick count value are done that were said in the assignment and the answer is presented to the
            *  function caller */

            bool retVal = true;
            this.answer = String.Empty;
            if (!String.IsNullOrEmpty(question))
            {
                char[] tempAnswer = question.ToCharArray();
                for (int i = 0; i < tempAnswer.Length; i++)
                {
                    tempAnswer[i] = (char)(tempAnswer[i] - INCVALUE);
                }
                UInt32 deCodedAnswer = Convert.ToUInt32(new string(tempAnswer), 16);
                // In integer division this equals 1 + x / 257, so 43981 gives 44238 / 257 = 172.
                // Near the top of the UInt32 range the sum wraps in an unchecked context.
                UInt32 calculatedAnswer = (PRIM + deCodedAnswer) / PRIM;
                calculatedAnswer = calculatedAnswer ^ PI;
                String crNeededAnswer = calculatedAnswer.ToString("X8", CultureInfo.InvariantCulture);
                char[] temp = crNeededAnswer.ToCharArray();
                    for (int i = 0; i < temp.Length; i++)
                {
                    temp[i] = (char)(temp[i] + INCVALUE);
                }
                answer = new String(temp);
            }
            else
            {
                retVal = false;
            }

            return (retVal);
        }

        /* To get a tick count a suppression is needed that the naming convention is not validated :
           Prim nr 257 is given in the specification  */

        [DllImport("kernel32", EntryPoint = "GetTickCount")]
        [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass")]
        private static extern UInt32 GetTickCount();

        private const int INCVALUE = 17;
        private const UInt32 PRIM = 257;
        private const UInt32 PI = 3141592653;
        private String question;
        private String answer;
    }
}
