/*
 * Declares the window's shared static state and two data types used by the flowchart editor:
 * PosData, one pose record, and Connector, a link between two blocks together with the ink arrow
 * that draws it. PosData.DeleteVoid filters an array of records by runs of equal number, and the
 * Connector constant sets supply the values written to ConnectionType.
 */
#region 引用区

#region using

using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using System.IO.Ports;

#endregion

#endregion

namespace WPFRobotX
{
    #region class

    #region FlowChartContent

    public partial class FlowChartContent : Window
    {
        #region 参数

        private static bool isWorking = true;
        private static bool Is_Connected=false;//串口是否已经链接
        private static double[] Data = new double[100];//数据位
        private static double[] Default_Positions = new double[24];//备份位
        private static double[] Default_JeepPositions = new double[24];//小车备份位

        #region struct PosData    点位的数据类型

        /// <summary>
        /// One pose record. The upload code groups records into a workspace by number and copies 24
        /// values from Pos, skipping records whose Pos is null; Is_Loop_Start and Is_Loop_End mark
        /// a loop's first and last record, and both are set on a one-record loop.
        /// </summary>
        public struct PosData
        {
            #region 成员

            public int number;
            public Int32[] Pos;
            public Int32 Speed;
            public Int32 Delay;
            public Int32 Loop_Time;
            public bool Is_Loop_Start;
            public bool Is_Loop_End;
            public Int32 Music_State;
            public Int32 Music_Number;

            #endregion

            #region 剔除连续相同的数值

            /// <summary>
            /// Keeps records whose number forms runs of two or more consecutive equal values and
            /// drops numbers seen in a run of one. For numbers 1,1,2,3,3, a becomes {2}, voidCount
            /// is 4, and the result holds the records numbered 1,1,3,3.
            /// </summary>
            public static PosData[] DeleteVoid(PosData[] _posData)
            {
                // The value -1 marks that no run has started yet, so the first record never closes
                // a run.
                int temp = -1;
                Collection<int> a = new Collection<int>();
                int count = 0, voidCount = 0,
                    j = _posData.Length, deleteCount = 0;
                bool issame = false;
                PosData[] _posDataTemp = new PosData[1];
                for (int i = 0; i < j; i++)
                {
                    if (_posData[i].number == temp)
                    {
                        count++;
                    }
                    else
                    {
                        if (temp != -1)
                        {
                            if (count == 0)
                            {
                                a.Add(temp);
                            }
                            else
                            {
                                voidCount += count + 1;
                            }
                        }
                        temp = _posData[i].number;
                        count = 0;
                    }
                    // count reaches j - 1 only when all j records share one number, so the whole
                    // array is one run; issame stops the tail step from counting it a second time.
                    if (count == j - 1)
                    {
                        voidCount = count + 1;
                        issame = true;
                    }

                }
                if (count == 0)
                {
                    a.Add(temp);
                }
                else
                {
                    if (!issame)
                    {
                        voidCount += count + 1;
                    }
                }
                if (temp == 24 && count != 0)
                {
                    voidCount = Math.Max(voidCount, count + 1);
                }
                // voidCount stays zero for empty input or when every run in a longer array has
                // length one, and the one-element default array built above is then returned.
                if (voidCount != 0)
                {
                    _posDataTemp = new PosData[voidCount];
                    bool temp1 = false;
                    for (int i = 0; i < j; i++)
                    {
                        foreach (int b in a)
                        {
                            if (_posData[i].number == b)
                            {
                                temp1 = true;
                            }
                        }
                        if (!temp1)
                        {
                            _posDataTemp[deleteCount] = _posData[i];
                            deleteCount++;
                        }
                        temp1 = false;
                    }
                }
                return _posDataTemp;
            }
            #endregion
        }
        #endregion

        #region struct Connector    连接线的类型

        public struct Connector
        {
            public Object Parent;   //前一个节点
            public Object Child;    //链接到的节点
            public Stroke ConnectorStroke;  //连接线
            public int ConnectionType;  //连接类型
            public int ConnectionNumber;

            //连接类型的编号: 1 动作->动作, 2 动作->循环, 3 循环->循环, 4 循环->动作
            public struct ConnectType
            {
                public const int Start = 1, LoopStartToNormal = 2, LoopEndToStart = 3, LoopEndToNormal = 4;
            }
            /// <summary>
            /// These are the values the upload code stores in ConnectionType, following the
            /// numbering above.
            /// </summary>
            public struct linkType
            {
                public const int to_child_item_direct = 1, to_LoopEnd_key = 2, direct_to_Loop = 3, from_LoopEndItem_direct = 4;
            }
        }

        #endregion

        #endregion
    }
    #endregion

    #endregion
}
