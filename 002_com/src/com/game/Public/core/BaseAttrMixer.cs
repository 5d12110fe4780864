/*
 * Stores an integer stat together with two check values derived from it, so a stored number
 * changed without going through the setter is detected on the next read. The setter stores the
 * value and recomputes both check values from it and two random numbers shared by the whole
 * process. The getter recomputes and compares them. On a match it returns the value; otherwise it
 * shows a localized message, schedules an application quit after 2 seconds, and returns 0.
 */
using System;
using UnityEngine;
using com.game.manager;

namespace com.game.Public.core
{
    /// <summary>
    /// 这个类里的属性只能外部访问，不能直接设置。
    /// 保证数值的安全
    /// </summary>
    public class BaseAttrMixer
    {
        /// <summary>
        /// Drawn once, when the class is first used, and shared by every mixer. The check values
        /// therefore differ from run to run but agree across all instances within a run.
        /// </summary>
        public static uint RandomNumber1 = (uint)UnityEngine.Random.Range(1, 100000); // 随机数为了混淆数据
        public static uint RandomNumber2 = (uint)UnityEngine.Random.Range(101, 999);
        protected bool CheckValue()
        {
            bool isLegal = DecodeValue(); // 解码验证
            if (!isLegal)
            {
                HandleCheat();
            }
            return isLegal;
        }

        /// <summary>
        /// The base version always returns false, so a type that does not override it always takes
        /// the failure path in CheckValue.
        /// </summary>
        protected virtual bool DecodeValue()
        {
            bool bRet = false;
            return bRet;
        }

        protected virtual void EncodeValue()
        {
            
        }

        private void HandleCheat()
        {
            com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("BaseRoleVo_100"), com.game.Public.Message.MessageManager.ShowType.NORMAL);
            vp_Timer.In(2, delegate() { UnityEngine.Application.Quit(); });
        }
    }

    public class IntMixer : BaseAttrMixer
    {
        /// <summary>
        /// The constructor fills the check values with random numbers rather than encoding _value.
        /// Because _value starts at 0, the zero exemption in DecodeValue still lets the first read
        /// pass.
        /// </summary>
        public IntMixer()
        {
            encodeValue1 = UnityEngine.Random.Range(1, 10000);
            encodeValue2 = UnityEngine.Random.Range(101, 999);
        }
        /// <summary>
        /// 存储两份加密后的数据，存储时顺序颠倒
        /// </summary>
        protected int encodeValue1;
        protected int encodeValue2;
        private int _value;
        protected override bool DecodeValue()
        {
            // Example with RandomNumber1 = 50, RandomNumber2 = 200 and _value = 3: check 1 is ((3
            // + 200) << 4) + 50 = 3298, and check 2 is ((3 + 50) << 2) + 200 = 412. A _value of 0
            // passes whatever the check values hold.
            return ((encodeValue1 == ((_value + (int)RandomNumber2) << 4) + (int)RandomNumber1)
                        && (encodeValue2 == ((_value + (int)RandomNumber1) << 2) + (int)RandomNumber2))
                        || _value == 0;
        }

        protected override void EncodeValue()
        {
            encodeValue1 = ((_value + (int)RandomNumber2) << 4) + (int)RandomNumber1;
            encodeValue2 = ((_value + (int)RandomNumber1) << 2) + (int)RandomNumber2;
        }

        public int Value
        {
            get
            {
                if (CheckValue())
                    return _value;
                return 0;
            }
            set
            {
                _value = value;
                EncodeValue();
            }
        }
    }

    public class UintMixer : BaseAttrMixer 
    {
        public UintMixer()
        {
            encodeValue1 = (uint)UnityEngine.Random.Range(1, 10000);
            encodeValue2 = (uint)UnityEngine.Random.Range(101, 999);
        }
        /// <summary>
        /// 存储两份加密后的数据，存储时顺序颠倒
        /// </summary>
        protected uint encodeValue1;
        protected uint encodeValue2;
        private uint _value;
        protected override bool DecodeValue()
        {
            // UintMixer uses the same formulas as IntMixer, computed in uint arithmetic.
            return ((encodeValue1 == ((_value + RandomNumber2) << 4) + RandomNumber1)
                        && (encodeValue2 == ((_value + RandomNumber1) << 2) + RandomNumber2))
                        || _value == 0;
        }

        protected override void EncodeValue()
        {
            encodeValue1 = ((_value + RandomNumber2) << 4) + RandomNumber1;
            encodeValue2 = ((_value + RandomNumber1) << 2) + RandomNumber2;
        }

        public uint Value
        {
            get
            {
                if (CheckValue())
                    return _value;
                return 0;
            }
            set
            {
                _value = value;
                EncodeValue();
            }
        }
    }
}
