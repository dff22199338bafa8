/*
 * Supplies a prize index after a three-second delay. Execute schedules PrizeReceived, which picks
 * a random index and completes the command. Reset sets the state back to idle so the same instance
 * can run again.
 */
using System;
using Altetia.Command;
using Altetia.DelayedExecution;

namespace DRAVAVAN.Lotto.Game.PrizeWheel
{
    public class PrizeWheelGetPrizeCommand : AbstractCommand, IGetPrizeCommand
    {
        public int PrizeIndex
        {
            get
            {
                return m_PrizeIndex;
            }
        }

        int m_PrizeIndex;

        public void Reset()
        {
            State = CommandStateEnum.IDLE;
        }

        protected override void ExecuteActual()
        {
            // A new update handle is created on each execution to schedule the delayed result.
            UpdateHandle tempHandle = UpdateHandle.Create("TEMP");
            tempHandle.CallLaterSeconds(3f, PrizeReceived);
        }

        void PrizeReceived()
        {
            // The upper bound is exclusive, so the index runs from 0 to 15, matching the sixteen
            // slots GetPrizeWheelItemsCommand builds.
            m_PrizeIndex = UnityEngine.Random.Range(0, 16);

            CompleteCommand();
        }
    }
}
