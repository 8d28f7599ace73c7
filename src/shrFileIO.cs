/*
 * Converts an editor action list to and from a plain-text action file. Each saver turns positions
 * into offsets from the rest pose and packs their sign bits into three bytes. It also encodes loop
 * markers and sound cues as numbers and buffers each row under its action number. It then writes
 * the buffered rows number by number, closing each number's block with the line "253  253  254  ".
 * The loader reads only lines that begin with a space, splits them into 35 integers and reverses
 * the sign, loop and sound encodings, leaving positions as offsets. Both savers change the Pos
 * arrays they are given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace WPFRobotX
{
    class shrFileIO
    {
        /// <summary>
        /// Sizes the per-number tables from the data: MaxNumber is the highest action number plus
        /// one, raised to at least 25. So numbers 0 to 3 still give 25 slots and 25 closing lines,
        /// while a highest number of 30 gives 31.
        /// </summary>
        public static void SHRFileSaver(FlowChartContent.PosData[] OutputData, string filepath,double[] DefaultPosition)
        {
            // The writer is created only after this check, so when the message is shown any
            // existing file at filepath is left untouched.
            if (OutputData.Length == 1)
            {
                if (OutputData[0].Pos == null)
                {
                    MessageBox.Show("没有有效动作被保存，请检查有无设置起始位置");
                    return;
                }
            }
            StreamWriter sw = new StreamWriter(filepath);
            int MaxNumber = -1;
            foreach (FlowChartContent.PosData i in OutputData)
            {
                if (MaxNumber < i.number)
                {
                    MaxNumber = i.number;
                }
            }
            MaxNumber += 1;
            if (MaxNumber < 25)
            { MaxNumber = 25; }
            bool[] protect_flag = new bool[MaxNumber];//检查编号动作是否超过一个，超过一个则需要保护
            bool Is_Loop = false;
            int[] Have_Move_Number = new int[MaxNumber];
            int Old_Serial = -1;
            int Loop_Time1 = 0;//循环次数1

            string[][] actionbuffer = new string[MaxNumber][];

            int i1;
            for (i1 = 0; i1 < MaxNumber; i1++)
            {
                Have_Move_Number[i1] = 0;
                protect_flag[i1] = false;
            }

            // Counts rows per action number across all of its runs. Numbers are
            // used as array indexes and must be below MaxNumber.
            for (i1 = 0; i1 < OutputData.Length; i1++)
            {
                if (OutputData[i1].number != Old_Serial)
                {
                    Old_Serial = OutputData[i1].number;
                    Have_Move_Number[Old_Serial]++;
                }
                else
                {
                    Have_Move_Number[Old_Serial]++;
                }
            }
            Old_Serial = -1;

            // A number with two or more rows is flagged and given room for 1000 buffered lines. A
            // number with one row or none stays unflagged, and only its closing line is written.
            for (i1 = 0; i1 < MaxNumber; i1++)
            {
                if (Have_Move_Number[i1] > 1)
                {
                    protect_flag[i1] = true;
                    actionbuffer[i1] = new string[1000];
                }
            }

            int N = 0;
            // Turns absolute positions into offsets by subtracting the truncated rest pose,
            // writing into the caller's Pos arrays; both branches do the same subtraction.
            // Example: a position of 1500 with a rest value of 1480.7 becomes 1500 - 1480 = 20.
            for (i1 = 0; i1 < OutputData.Length; i1++)
            {
                if (Old_Serial != OutputData[i1].number)
                {
                    Old_Serial = OutputData[i1].number;
                    for (int j1 = 0; j1 < 24; j1++)
                    {
                        OutputData[i1].Pos[j1] = OutputData[i1].Pos[j1] - (int)DefaultPosition[j1];
                    }
                }
                else
                {
                    for (int j1 = 0; j1 < 24; j1++)
                    {
                        OutputData[i1].Pos[j1] = OutputData[i1].Pos[j1] - (int)DefaultPosition[j1];
                    }
                }
            }
            Old_Serial = -1;
            // Builds one text line per row of a flagged number. N, the slot within that number's
            // buffer, resumes at its first free slot each time the number changes.
            for (i1 = 0; i1 < OutputData.Length; i1++)
            {
                if (protect_flag[OutputData[i1].number] == true)
                {
                    if (Old_Serial != OutputData[i1].number)
                    {
                        Old_Serial = OutputData[i1].number;
                        N = Array.IndexOf(actionbuffer[Old_Serial], null);
                    }
                    // The leading space marks the line as an action line for the loader; the first
                    // fields are 253, 1 and the action number.
                    string String = " ";
                    String += "253" + "  " + "1" + "  " + OutputData[i1].number.ToString() + "  ";
                    // Loop code field: a loop's first row and the unflagged rows after it carry
                    // the count plus 128, the closing row carries the bare count, and rows outside
                    // a loop carry 0. Example with a count of 3: 131, 131, 131, 3. Counts in the
                    // dialog range 2 to 127 keep the two kinds apart, 130 to 255 against 2 to 127.
                    if ((OutputData[i1].Is_Loop_Start) && (Is_Loop == false))
                    {
                        Is_Loop = true;
                        Loop_Time1 = OutputData[i1].Loop_Time;
                        String += (OutputData[i1].Loop_Time + 128).ToString() + "  ";
                    }
                    if ((OutputData[i1].Is_Loop_End == true) && (Is_Loop == true))
                    {
                        Is_Loop = false;
                        String += Loop_Time1.ToString() + "  ";
                        Loop_Time1 = 0;
                    }
                    if ((OutputData[i1].Is_Loop_End == false) && (OutputData[i1].Is_Loop_Start == false) && (Is_Loop == true))
                    {
                        String += (Loop_Time1 + 128).ToString() + "  ";
                    }
                    if ((OutputData[i1].Is_Loop_End == false) && (OutputData[i1].Is_Loop_Start == false) && (Is_Loop == false))
                    {
                        String += "0" + "  ";
                    }
                    int temp1 = 0;
                    int temp2 = 0;
                    int temp3 = 0;
                    int j = 0;
                    // Packs the signs of the first 17 offsets into three bytes, most significant
                    // bit first, and flips each negative offset so the position fields carry
                    // magnitudes. Example: servo 0 at -5 and servo 3 at -2 give a first byte of
                    // 128 + 16 = 144 and fields of 5 and 2. Servo 8 at -1 sets 128 in the second
                    // byte, and servo 16 sets 128 in the third.
                    for (j = 0; j < 17; j++)
                    {
                        if (j < 8)//Low 8 bit
                        {
                            if (OutputData[i1].Pos[j] < 0)
                            {
                                temp1 += (int)Math.Pow(2, (7 - j));
                                OutputData[i1].Pos[j] = OutputData[i1].Pos[j] * -1;
                            }
                        }
                        if ((j >= 8) && (j < 16))//Mid 8 bit
                        {
                            if (OutputData[i1].Pos[j] < 0)
                            {
                                temp2 += (int)Math.Pow(2, (15 - j));
                                OutputData[i1].Pos[j] = OutputData[i1].Pos[j] * -1;
                            }
                        }
                        if (j >= 16)//high 8 bit
                        {
                            if (OutputData[i1].Pos[j] < 0)
                            {
                                temp3 += (int)Math.Pow(2, (23 - j));
                                OutputData[i1].Pos[j] = OutputData[i1].Pos[j] * -1;
                            }
                        }
                    }
                    String += temp1.ToString() + "  ";//Low 8 bit value
                    String += temp2.ToString() + "  ";//Mid 8 bit value
                    String += temp3.ToString() + "  ";//High 8 bit value
                    String += OutputData[i1].Pos[0] + "  ";
                    String += OutputData[i1].Pos[1] + "  ";
                    String += OutputData[i1].Pos[2] + "  ";
                    String += OutputData[i1].Pos[3] + "  ";
                    String += OutputData[i1].Pos[4] + "  ";
                    String += OutputData[i1].Pos[5] + "  ";
                    String += OutputData[i1].Pos[6] + "  ";
                    String += OutputData[i1].Pos[7] + "  ";
                    String += OutputData[i1].Pos[8] + "  ";
                    String += OutputData[i1].Pos[9] + "  ";
                    String += OutputData[i1].Pos[10] + "  ";
                    String += OutputData[i1].Pos[11] + "  ";
                    String += OutputData[i1].Pos[12] + "  ";
                    String += OutputData[i1].Pos[13] + "  ";
                    String += OutputData[i1].Pos[14] + "  ";
                    String += OutputData[i1].Pos[15] + "  ";
                    String += OutputData[i1].Pos[16] + "  ";
                    String += OutputData[i1].Pos[17] + "  ";
                    String += OutputData[i1].Pos[18] + "  ";
                    String += OutputData[i1].Pos[19] + "  ";
                    String += OutputData[i1].Pos[20] + "  ";
                    String += OutputData[i1].Pos[21] + "  ";
                    String += OutputData[i1].Pos[22] + "  ";
                    String += OutputData[i1].Pos[23] + "  ";
                    // Speed and delay are written as stored, with no scaling.
                    String += OutputData[i1].Speed.ToString() + "  ";
                    String += OutputData[i1].Delay.ToString() + "  ";
                    // Sound field pair: state 2 splits Music_Number into high and low bytes, so
                    // 300 becomes 1 and 44. States 3 and 4 write the marker pairs 252 252 and 251
                    // 251, and any other state adds no sound fields.
                    if (OutputData[i1].Music_State == 2)
                    {
                        String += (OutputData[i1].Music_Number / 256).ToString() + "  ";
                        String += (OutputData[i1].Music_Number % 256).ToString() + " ";
                    }
                    else if (OutputData[i1].Music_State == 3)
                    {
                        String += "252" + "  " + "252" + " ";
                    }
                    else if (OutputData[i1].Music_State == 4)
                    {
                        String += "251" + "  " + "251" + " ";
                    }
                    
                    // Old_Serial holds this row's number here, since it was updated above whenever
                    // the number changed.
                    actionbuffer[Old_Serial][N] = String;
                    N += 1;
                }
            }
            // Writes blocks in number order, from 0 to MaxNumber - 1, so rows are grouped by
            // number whatever their order in OutputData, and each number gets exactly one closing
            // line. The closing line starts with a digit, so the loader skips it.
            for (N = 0; N < MaxNumber; N++)
            {
                if (protect_flag[N] == true)
                {
                    i1 = 0;
                    // Stops at the first empty slot, so a block holds that number's buffered rows
                    // in their input order.
                    while ((actionbuffer[N][i1] != null) && (actionbuffer[N][i1] != ""))
                    {
                        sw.WriteLine(actionbuffer[N][i1]);
                        i1 += 1;
                    }
                    sw.WriteLine("253  253  254  ");
                }
                else
                {
                    sw.WriteLine("253  253  254  ");
                }

            }
            // Closing flushes the buffered text to the file.
            sw.Close();
        }
        /// <summary>
        /// Uses the same encoding as the overload above, except that the caller fixes the table
        /// size. Every action number must be below MaxNumber, and the file gets exactly MaxNumber
        /// closing lines.
        /// </summary>
        public static void SHRFileSaver(FlowChartContent.PosData[] OutputData, string filepath, double[] DefaultPosition,int MaxNumber)
        {
            if (OutputData.Length == 1)
            {
                if (OutputData[0].Pos == null)
                {
                    MessageBox.Show("没有有效动作被保存，请检查有无设置起始位置");
                    return;
                }
            }
            StreamWriter sw = new StreamWriter(filepath);

            bool[] protect_flag = new bool[MaxNumber];//检查编号动作是否超过一个，超过一个则需要保护
            bool Is_Loop = false;
            int[] Have_Move_Number = new int[MaxNumber];
            int Old_Serial = -1;
            int Loop_Time1 = 0;//循环次数1

            string[][] actionbuffer = new string[MaxNumber][];

            int i1;
            for (i1 = 0; i1 < MaxNumber; i1++)
            {
                Have_Move_Number[i1] = 0;
                protect_flag[i1] = false;
            }

            for (i1 = 0; i1 < OutputData.Length; i1++)
            {
                if (OutputData[i1].number != Old_Serial)
                {
                    Old_Serial = OutputData[i1].number;
                    Have_Move_Number[Old_Serial]++;
                }
                else
                {
                    Have_Move_Number[Old_Serial]++;
                }
            }
            Old_Serial = -1;

            for (i1 = 0; i1 < MaxNumber; i1++)
            {
                if (Have_Move_Number[i1] > 1)
                {
                    protect_flag[i1] = true;
                    actionbuffer[i1] = new string[1000];
                }
            }

            int N = 0;
            // Subtracts the truncated rest pose from all 24 positions of every row in place, in a
            // single pass.
            for (i1 = 0; i1 < OutputData.Length; i1++)
            {
                for (int j1 = 0; j1 < 24; j1++)
                {
                    OutputData[i1].Pos[j1] = OutputData[i1].Pos[j1] - (int)DefaultPosition[j1];
                }
            }
            // From here the row encoding and the file layout match the overload above.
            for (i1 = 0; i1 < OutputData.Length; i1++)
            {
                if (protect_flag[OutputData[i1].number] == true)
                {
                    if (Old_Serial != OutputData[i1].number)
                    {
                        Old_Serial = OutputData[i1].number;
                        N = Array.IndexOf(actionbuffer[Old_Serial], null);
                    }
                    string String = " ";
                    String += "253" + "  " + "1" + "  " + OutputData[i1].number.ToString() + "  ";
                    if ((OutputData[i1].Is_Loop_Start) && (Is_Loop == false))
                    {
                        Is_Loop = true;
                        Loop_Time1 = OutputData[i1].Loop_Time;
                        String += (OutputData[i1].Loop_Time + 128).ToString() + "  ";
                    }
                    if ((OutputData[i1].Is_Loop_End == true) && (Is_Loop == true))
                    {
                        Is_Loop = false;
                        String += Loop_Time1.ToString() + "  ";
                        Loop_Time1 = 0;
                    }
                    if ((OutputData[i1].Is_Loop_End == false) && (OutputData[i1].Is_Loop_Start == false) && (Is_Loop == true))
                    {
                        String += (Loop_Time1 + 128).ToString() + "  ";
                    }
                    if ((OutputData[i1].Is_Loop_End == false) && (OutputData[i1].Is_Loop_Start == false) && (Is_Loop == false))
                    {
                        String += "0" + "  ";
                    }
                    int temp1 = 0;
                    int temp2 = 0;
                    int temp3 = 0;
                    int j = 0;
                    for (j = 0; j < 17; j++)
                    {
                        if (j < 8)//Low 8 bit
                        {
                            if (OutputData[i1].Pos[j] < 0)
                            {
                                temp1 += (int)Math.Pow(2, (7 - j));
                                OutputData[i1].Pos[j] = OutputData[i1].Pos[j] * -1;
                            }
                        }
                        if ((j >= 8) && (j < 16))//Mid 8 bit
                        {
                            if (OutputData[i1].Pos[j] < 0)
                            {
                                temp2 += (int)Math.Pow(2, (15 - j));
                                OutputData[i1].Pos[j] = OutputData[i1].Pos[j] * -1;
                            }
                        }
                        if (j >= 16)//high 8 bit
                        {
                            if (OutputData[i1].Pos[j] < 0)
                            {
                                temp3 += (int)Math.Pow(2, (23 - j));
                                OutputData[i1].Pos[j] = OutputData[i1].Pos[j] * -1;
                            }
                        }
                    }
                    String += temp1.ToString() + "  ";//Low 8 bit value
                    String += temp2.ToString() + "  ";//Mid 8 bit value
                    String += temp3.ToString() + "  ";//High 8 bit value
                    String += OutputData[i1].Pos[0] + "  ";
                    String += OutputData[i1].Pos[1] + "  ";
                    String += OutputData[i1].Pos[2] + "  ";
                    String += OutputData[i1].Pos[3] + "  ";
                    String += OutputData[i1].Pos[4] + "  ";
                    String += OutputData[i1].Pos[5] + "  ";
                    String += OutputData[i1].Pos[6] + "  ";
                    String += OutputData[i1].Pos[7] + "  ";
                    String += OutputData[i1].Pos[8] + "  ";
                    String += OutputData[i1].Pos[9] + "  ";
                    String += OutputData[i1].Pos[10] + "  ";
                    String += OutputData[i1].Pos[11] + "  ";
                    String += OutputData[i1].Pos[12] + "  ";
                    String += OutputData[i1].Pos[13] + "  ";
                    String += OutputData[i1].Pos[14] + "  ";
                    String += OutputData[i1].Pos[15] + "  ";
                    String += OutputData[i1].Pos[16] + "  ";
                    String += OutputData[i1].Pos[17] + "  ";
                    String += OutputData[i1].Pos[18] + "  ";
                    String += OutputData[i1].Pos[19] + "  ";
                    String += OutputData[i1].Pos[20] + "  ";
                    String += OutputData[i1].Pos[21] + "  ";
                    String += OutputData[i1].Pos[22] + "  ";
                    String += OutputData[i1].Pos[23] + "  ";
                    String += OutputData[i1].Speed.ToString() + "  ";
                    String += OutputData[i1].Delay.ToString() + "  ";
                    // Sound fields follow the same rule: state 2 as high and low bytes, states 3
                    // and 4 as marker pairs, other states omitted.
                    if (OutputData[i1].Music_State == 2)
                    {
                        String += (OutputData[i1].Music_Number / 256).ToString() + "  ";
                        String += (OutputData[i1].Music_Number % 256).ToString() + " ";
                    }
                    else if (OutputData[i1].Music_State == 3)
                    {
                        String += "252" + "  " + "252" + " ";
                    }
                    else if (OutputData[i1].Music_State == 4)
                    {
                        String += "251" + "  " + "251" + " ";
                    }
                    
                    actionbuffer[Old_Serial][N] = String;
                    N += 1;
                }
            }
            // Flagged numbers first write their buffered lines; then every number, flagged or not,
            // gets the closing line.
            for (N = 0; N < MaxNumber; N++)
            {
                if (protect_flag[N] == true)
                {
                    i1 = 0;
                    while ((actionbuffer[N][i1] != null) && (actionbuffer[N][i1] != ""))
                    {
                        sw.WriteLine(actionbuffer[N][i1]);
                        i1 += 1;
                    }
                    sw.WriteLine("253  253  254  ");
                }
                else
                {
                    sw.WriteLine("253  253  254  ");
                }

            }
            sw.Close();
        }
        /// <summary>
        /// Returns one PosData per action line, in file order. Empty lines and lines starting with
        /// anything but a space, including the closing lines, are skipped.
        /// </summary>
        public static FlowChartContent.PosData[] SHRFileLoader(string filepath)
        {
            StreamReader sr = new StreamReader(filepath);//把路径为filepath的动作组文件以只读得方式打开
            System.Collections.ObjectModel.Collection<string> LinesWithoutUnknow = new System.Collections.ObjectModel.Collection<string>();//包含动作集的链表
            System.Collections.ObjectModel.Collection<string> LinesWithUnknow = new System.Collections.ObjectModel.Collection<string>();//每个索引对应一个动作集的链表
            System.Collections.ObjectModel.Collection<int[]> LinesWithFinal = new System.Collections.ObjectModel.Collection<int[]>();
            string tempStr;//临时字符串
            bool IsAction = false;//是否为动作值
            try
            {
            while (!sr.EndOfStream)
            {
                tempStr = sr.ReadLine();//提取一行
                if (tempStr.Length < 1)//判断改行长度是否小于1，小于1则不做处理
                {
                    continue;
                }
                IsAction = false;
                // Only the first character decides: a leading space marks an action line.
                if (tempStr[0] == ' ')
                {
                    IsAction = true;
                }
                if (IsAction)
                {
                    string[] tempStrs = new string[1];
                    tempStrs[0] = " ";
                    // Splitting on single spaces leaves empty strings where the file has double
                    // spaces; those are dropped, and the remaining fields are read in order into a
                    // 35-slot array. A line with fewer than 35 numbers leaves the last slots at 0,
                    // and a non-numeric field makes Int32.Parse throw.
                    string[] stemp = tempStr.Split(tempStrs, StringSplitOptions.None);//按空格分割改行字符串到字符串数组
                    int[] itemp = new int[35];
                    int i1 = 0;
                    foreach (string s in stemp)//把字符串数组里的非空字符串通过类型转换添加到一个数组
                    {
                        if (s != "")
                        {
                            itemp[i1] = Int32.Parse(s);
                            i1++;
                        }
                    }
                    LinesWithFinal.Add(itemp);//增加动作行到包含动作集的链表尾部
                    IsAction = false;

                }

            }
            }
            finally
            {
                sr.Close();//关闭打开的动作组文件
            }
            FlowChartContent.PosData[] ActionGroup = new FlowChartContent.PosData[LinesWithFinal.Count];//创建一个动作PosData[]的数组,数组长度为包含动作集的链表长度
            int i = 0;
            int Last = 0;//上一个数的值
            foreach (int[] s in LinesWithFinal)//从包含动作集的链表中提取数据到动作数组
            {
                // Field layout per row: s[2] number, s[3] loop code, s[4] to s[6] sign bytes, s[7]
                // to s[30] the 24 offsets, s[31] speed, s[32] delay, s[33] and s[34] sound.
                string highString = s[4].ToString();
                string midString = s[5].ToString();
                string lowString = s[6].ToString();
                // Zero padding does not change the value Int32.Parse returns, so highint, midint
                // and lowint equal s[4], s[5] and s[6].
                if (midString.Length < 3)
                {
                    if (midString.Length == 2)
                    {
                        midString = "0" + midString;
                    }
                    if (midString.Length == 1)
                    {
                        midString = "00" + midString;
                    }
                }
                if (lowString.Length < 3)
                {
                    if (lowString.Length == 2)
                    {
                        lowString = "0" + lowString;
                    }
                    if (lowString.Length == 1)
                    {
                        lowString = "00" + lowString;
                    }
                }
                int highint = Int32.Parse(highString);
                int midint = Int32.Parse(midString);
                int lowint = Int32.Parse(lowString);
                int i1 = 0;
                int j = 0;
                // Reverses the saver's sign packing: bit 7 - j of the first byte negates position
                // j, the second byte covers positions 8 to 15 and the third covers 16 to 23.
                // Example: a first byte of 144 negates positions 0 and 3.
                for (j = 0; j < 8; j++)//检查每个值的最高位是不是为1，为1则该值为负数
                {
                    i1 = highint & (int)Math.Pow(2, (7 - j));
                    if (i1 != 0)
                    {
                        s[j + 7] = s[j + 7] * -1;
                    }
                }
                for (j = 0; j < 8; j++)
                {
                    i1 = midint & (int)Math.Pow(2, (7 - j));
                    if (i1 != 0)
                    {
                        s[j + 15] = s[j + 15] * -1;
                    }
                }
                for (j = 0; j < 8; j++)
                {
                    i1 = lowint & (int)Math.Pow(2, (7 - j));
                    if (i1 != 0)
                    {
                        s[j + 23] = s[j + 23] * -1;
                    }
                }
                // First pass over the loop code: above 128 the count is the code minus 128, below
                // 128 the code is a closing row's count, and 0 means no loop. The block further
                // down then overrides these flags.
                if ((s[3] != 0) && (s[3] > 128)) //判断动作集的循环检测值，设置循环起始值，当作循环start
                {
                    ActionGroup[i].Loop_Time = s[3] - 128;
                    ActionGroup[i].Is_Loop_End = false;
                }
                else if ((s[3] != 0) && (s[3] < 128))//检测检测值，设置循环结束值，当作循环end
                {
                    ActionGroup[i].Loop_Time = s[3];
                    ActionGroup[i].Is_Loop_Start = false;
                    ActionGroup[i].Is_Loop_End = true;
                }
                else if (s[3] == 0)//不是循环
                {
                    ActionGroup[i].Is_Loop_Start = false;
                    ActionGroup[i].Is_Loop_End = false;
                }
                // Positions stay as offsets from the rest pose; nothing here adds a rest pose
                // back.
                ActionGroup[i].Pos = new int[24];//设置位置
                ActionGroup[i].number = s[2];//编号
                for (j = 0; j < 24; j++)
                {
                    ActionGroup[i].Pos[j] = s[j + 7];
                }
                ActionGroup[i].Speed = s[31];//速度
                ActionGroup[i].Delay = s[32];//延时

                int musicNumber = -1;
                // Any pair other than the two marker pairs is read as a sound number: 1 and 44
                // give 256 + 44 = 300 with state 2. A line without sound fields has 0 and 0 there,
                // so it loads as state 2 with number 0. A mixed pair such as 252 and 10 matches no
                // branch, so no state is set and Music_Number is -1.
                if ((s[33]!=251) && (s[34]!=251) && (s[33] != 252) && (s[34] != 252))
                {
                    musicNumber = s[33] * 256 + s[34];
                    ActionGroup[i].Music_State = 2;
                }
                else if (s[33] == 251 && s[34] == 251)
                {
                    ActionGroup[i].Music_State = 4;
                }
                else if (s[33] == 252 && s[34] == 252)
                {
                    ActionGroup[i].Music_State = 3;
                }
                ActionGroup[i].Music_Number = musicNumber;//音乐改变
                // A nonzero code starts a loop only when the previous row had no code above 128.
                // Example: codes 131, 131, 131, 3 load as a start row, two inner rows and an end
                // row, each with Loop_Time 3.
                if (s[3] != 0)
                {
                    if (Last == 0)
                    {
                        ActionGroup[i].Is_Loop_Start = true;
                    }
                    else
                    {
                        ActionGroup[i].Is_Loop_Start = false;
                    }
                    if (s[3] < 128)
                    {
                        ActionGroup[i].Is_Loop_End = true;
                        ActionGroup[i].Loop_Time = s[3];
                    }
                    else
                    {
                        ActionGroup[i].Is_Loop_End = false;
                        ActionGroup[i].Loop_Time = s[3] - 128;
                    }
                }

                // Last keeps the previous row's code only when it marks a start or inner row. A
                // closing row or a plain row resets it to 0, so the next coded row opens a new
                // loop.
                if (s[3] > 128)
                {
                    Last = s[3];
                }
                else
                {
                    Last = 0;
                }
                i++;
            }
            // The returned array is a new array holding the same elements, not ActionGroup itself.
            FlowChartContent.PosData[] ob = new FlowChartContent.PosData[ActionGroup.Length];
            ActionGroup.CopyTo(ob, 0);
            return ob;
        }
    }
}
