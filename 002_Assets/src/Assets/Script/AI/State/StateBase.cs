using UnityEngine;

    /// <summary>
    /// 状態
    /// </summary>
    public class StateBase
    {
        /// <summary>
        /// 状態の段階
        /// </summary>
        public enum EnumStatus
        {
            None,
            Entering,
            Entered,
            Leaving,
        }

        public delegate void StatusHandler();

        StatusHandler enteringCallback;
        StatusHandler enteredCallback;
        StatusHandler leavingCallback;

        /// <summary>
        /// 状態名
        /// </summary>
        public string stateName { get; private set; }

        /// <summary>
        /// 現在の段階
        /// </summary>
        public EnumStatus currentStatus { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="stateName">状態名</param>
        /// <param name="enteringCallback">状態遷移完了前コールバック</param>
        /// <param name="enteredCallback">状態遷移開始後コールバック</param>
        /// <param name="leavingCallback">状態終了コールバック</param>
        public StateBase(string stateName, StatusHandler enteringCallback, StatusHandler enteredCallback, StatusHandler leavingCallback)
        {
            this.stateName = stateName;
            this.enteringCallback = enteringCallback;
            this.enteredCallback = enteredCallback;
            this.leavingCallback = leavingCallback;
            currentStatus = EnumStatus.None;
        }

        /// <summary>
        /// 段階を変えて、その段階のコールバックを呼ぶ
        /// </summary>
        /// <param name="status">新しい段階</param>
        public void changeStatus(EnumStatus status)
        {
            currentStatus = status;

            StatusHandler callback = null;
            switch (status)
            {
                case EnumStatus.Entering:
                    callback = enteringCallback;
                    break;
                case EnumStatus.Entered:
                    callback = enteredCallback;
                    break;
                case EnumStatus.Leaving:
                    callback = leavingCallback;
                    break;
            }

            if (callback != null)
            {
                callback();
            }
        }
    }
