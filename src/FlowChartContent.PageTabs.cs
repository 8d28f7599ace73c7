/*
 * Keeps a separate drawing page for each tab of the flowchart window and swaps pages on the single
 * WorkSpace canvas when a tab is checked. Every tab handler runs the same sequence: save the
 * on-screen elements and ink strokes under the key in Last_Button_Num, empty the canvas, put back
 * whatever was saved under its own key, then store its own key in Last_Button_Num. Works holds
 * element arrays and Works_Strokes holds stroke arrays, both under the same int keys, so each key
 * must belong to exactly one tab. The digit buttons only set IsChecked on the matching menu tab.
 */
using System;
using System.Windows;
using System.Windows.Ink;
using System.Collections.Generic;

namespace WPFRobotX
{
public partial class FlowChartContent : Window
{
    /// <summary>
    /// Shows the page stored under key 9. For example, on tab 3 with two elements and one stroke,
    /// choosing 9 stores a two-slot array under Works[3] and a one-slot array under
    /// Works_Strokes[3], empties the canvas, then adds back whatever was stored under 9.
    /// </summary>
    private void Menu_Button9_Checked(object sender, RoutedEventArgs e)
    {
        // Turning off every other digit tab leaves 9 as the only checked digit. Setting IsChecked
        // to false raises Unchecked, not Checked, so this does not re-enter the other page-switch
        // handlers.
        Menu_Button1.IsChecked = false;
        Menu_Button2.IsChecked = false;
        Menu_Button3.IsChecked = false;
        Menu_Button4.IsChecked = false;
        Menu_Button5.IsChecked = false;
        Menu_Button6.IsChecked = false;
        Menu_Button7.IsChecked = false;
        Menu_Button8.IsChecked = false;
        Menu_Button0.IsChecked = false;
        // Receives the same key that is stored in Last_Button_Num at the end of this handler.
        Change_Selected_Button(9);

            // WorkSpaceの画面を保存する
            if(!Works.ContainsKey(Last_Button_Num))
                Works.Add(Last_Button_Num, new UIElement[100]);
            // The array is sized to the current child count, so a page with three elements is
            // stored as a three-slot array and an empty page as a zero-length array.
            Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];
            // CopyTo copies references, so the saved page holds the same element objects that were
            // on screen, with their positions and state unchanged.
            WorkSpace.Children.CopyTo(Works[Last_Button_Num],0);
            // Clearing must come before the restore below. A WPF element can have only one visual
            // parent, and without the clear the two pages would mix on one canvas.
            WorkSpace.Children.Clear();

            // WorkSpaceで>9>の画面を表示する
            if(Works.ContainsKey(9)){
                // If key 9 has never been saved, nothing is added and the tab opens as a blank
                // page.
                UIElement[]uie = Works[9];
                foreach (UIElement u in uie){
                    // Null slots are skipped, so only real elements are put back.
                    if(u != null)
                        WorkSpace.Children.Add(u);
                }
            }

            // Strokes live in InkCanvas.Strokes, not in Children. They are saved and restored by
            // this separate block under the same key, so both parts of a page stay paired.
            if(!Works_Strokes.ContainsKey(Last_Button_Num))
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            // A page with no ink is stored as a zero-length array and later restores no strokes.
            Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];
            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num],0);
            // Clearing before adding the target's strokes keeps the ink of the old tab from
            // staying on the new page.
            WorkSpace.Strokes.Clear();

            // Continuing the example, returning to tab 3 later re-adds the one stroke saved under
            // Works_Strokes[3].
            if(Works_Strokes.ContainsKey(9)){
                Stroke[]str = Works_Strokes[9];
                foreach (Stroke s in str){
                    if(s != null)
                        WorkSpace.Strokes.Add(s);
                }
            }

            // This must stay last. Every save above uses the old value, and setting it earlier
            // would file the current page under the new key and drop the old tab's page.
            Last_Button_Num = 9;
    }

    /// <summary>
    /// Same swap as the 9 handler, but it shows the page stored under key 0.
    /// </summary>
    private void Menu_Button0_Checked(object sender, RoutedEventArgs e)
    {
        // The list includes Menu_Button9, so checking 0 clears 9 and the other digits.
        Menu_Button1.IsChecked = false;
        Menu_Button2.IsChecked = false;
        Menu_Button3.IsChecked = false;
        Menu_Button4.IsChecked = false;
        Menu_Button5.IsChecked = false;
        Menu_Button6.IsChecked = false;
        Menu_Button7.IsChecked = false;
        Menu_Button8.IsChecked = false;
        Menu_Button9.IsChecked = false;
        // Key 0 is a normal dictionary key, separate from the keys used by the other tabs.
        Change_Selected_Button(0);

            // WorkSpaceの画面を保存する
            if(!Works.ContainsKey(Last_Button_Num))
                Works.Add(Last_Button_Num, new UIElement[100]);
            // If Last_Button_Num is already 0, the array saved here is the one restored below, so
            // the canvas ends up unchanged.
            Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];
            WorkSpace.Children.CopyTo(Works[Last_Button_Num],0);
            WorkSpace.Children.Clear();

            // WorkSpaceで>0>の画面を表示する
            if(Works.ContainsKey(0)){
                // Elements are added back in their saved order. With equal ZIndex, a WPF panel
                // draws children in collection order, so overlaps look as before.
                UIElement[] uie = Works[0];
                foreach (UIElement u in uie){
                    if(u != null)
                        WorkSpace.Children.Add(u);
                }
            }

            if(!Works_Strokes.ContainsKey(Last_Button_Num))
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];
            // Strokes are also copied by reference and re-added in saved order, so ink keeps its
            // drawing order.
            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num],0);
            WorkSpace.Strokes.Clear();

            if(Works_Strokes.ContainsKey(0)){
                Stroke[]str = Works_Strokes[0];
                foreach (Stroke s in str){
                    if(s != null)
                        WorkSpace.Strokes.Add(s);
                }
            }

            // The next save, from any tab, files the current canvas under 0.
            Last_Button_Num = 0;
    }

    /// <summary>
    /// This handler stores its page under key 10, not 11. The number in the button name and the
    /// page key differ here.
    /// </summary>
    private void Menu_Button11_Checked(object sender, RoutedEventArgs e)
    {
        // Unlike the 9 and 0 handlers, this one unchecks no digit tab before swapping pages.
        Change_Selected_Button(10);

            // WorkSpaceの画面を保存する
            if(!Works.ContainsKey(Last_Button_Num))
                Works.Add(Last_Button_Num, new UIElement[100]);
            // The page being left is always saved under Last_Button_Num, whether that was a digit
            // tab or another tab.
            Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];
            WorkSpace.Children.CopyTo(Works[Last_Button_Num],0);
            WorkSpace.Children.Clear();

            // A never-visited key 10 leaves the canvas empty after the clear above.
            if(Works.ContainsKey(10)){
                UIElement[] uie = Works[10];
                foreach (UIElement u in uie){
                    if(u != null)
                        WorkSpace.Children.Add(u);
                }
            }

            // The stroke save follows the element restore. It reads only WorkSpace.Strokes, so the
            // element steps before it do not change what it saves.
            if(!Works_Strokes.ContainsKey(Last_Button_Num))
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];
            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num],0);
            WorkSpace.Strokes.Clear();

            if(Works_Strokes.ContainsKey(10)){
                Stroke[]str = Works_Strokes[10];
                foreach (Stroke s in str){
                    if(s != null)
                        WorkSpace.Strokes.Add(s);
                }
            }

            // From now on, leaving this tab saves the canvas under key 10.
            Last_Button_Num = 10;
    }

    /// <summary>
    /// The Menu_Button12 tab uses page key 11.
    /// </summary>
    private void Menu_Button12_Checked(object sender, RoutedEventArgs e)
    {
        Change_Selected_Button(11);

        // The first save for a key creates the entry, and the next line then stores the array that
        // is actually kept.
        if(!Works.ContainsKey(Last_Button_Num))
            Works.Add(Last_Button_Num, new UIElement[100]);
        Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];
        WorkSpace.Children.CopyTo(Works[Last_Button_Num],0);
        WorkSpace.Children.Clear();

        // Restores the page saved under 11, skipping null slots.
        if(Works.ContainsKey(11)){
            UIElement[] uie = Works[11];
            foreach (UIElement u in uie){
                if(u != null)
                    WorkSpace.Children.Add(u);
            }
        }

        // Saves and clears the ink the same way as the elements, so the page for key 11 keeps its
        // drawing and elements together.
        if(!Works_Strokes.ContainsKey(Last_Button_Num))
            Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
        Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];
        WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num],0);
        WorkSpace.Strokes.Clear();

        if(Works_Strokes.ContainsKey(11)){
            Stroke[]str = Works_Strokes[11];
            foreach (Stroke s in str){
                if(s != null)
                    WorkSpace.Strokes.Add(s);
            }
        }

        // Key 11 is the page that the next tab switch saves.
        Last_Button_Num = 11;
    }

    /// <summary>
    /// The UP tab uses page key 12.
    /// </summary>
    private void Menu_Button_UP_Checked(object sender, RoutedEventArgs e)
    {
        // Passes the same key 12 that is written to Last_Button_Num at the end.
        Change_Selected_Button(12);

        if(!Works.ContainsKey(Last_Button_Num))
            Works.Add(Last_Button_Num, new UIElement[100]);
        Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];
        WorkSpace.Children.CopyTo(Works[Last_Button_Num],0);
        WorkSpace.Children.Clear();

        // Shows the saved UP page, or a blank canvas on the first visit.
        if(Works.ContainsKey(12)){
            UIElement[] uie = Works[12];
            foreach (UIElement u in uie){
                if(u != null)
                    WorkSpace.Children.Add(u);
            }
        }

        if(!Works_Strokes.ContainsKey(Last_Button_Num))
            Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
        Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];
        WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num],0);
        WorkSpace.Strokes.Clear();

        // Restores the UP tab's ink after its elements, leaving the canvas holding only key 12's
        // page.
        if(Works_Strokes.ContainsKey(12)){
            Stroke[]str = Works_Strokes[12];
            foreach (Stroke s in str){
                if(s != null)
                    WorkSpace.Strokes.Add(s);
            }
        }

        // Records UP as the page to save on the next switch.
        Last_Button_Num = 12;
    }

    /// <summary>
    /// The DOWN tab uses page key 13.
    /// </summary>
    private void Menu_Button_DOWN_Checked(object sender, RoutedEventArgs e)
    {
        Change_Selected_Button(13);

        // WorkSpaceの画面を保存する
        if(!Works.ContainsKey(Last_Button_Num))
            Works.Add(Last_Button_Num, new UIElement[100]);
        Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];
        WorkSpace.Children.CopyTo(Works[Last_Button_Num],0);
        WorkSpace.Children.Clear();

        // WorkSpaceで>DOWN>の画面を表示する
        if(Works.ContainsKey(13)){
            // The saved array is read directly, and its element objects are put back on the
            // canvas.
            UIElement[] uie = Works[13];
            foreach (UIElement u in uie){
                if(u != null)
                    WorkSpace.Children.Add(u);
            }
        }

        if(!Works_Strokes.ContainsKey(Last_Button_Num))
            Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
        Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];
        WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num],0);
        WorkSpace.Strokes.Clear();

        if(Works_Strokes.ContainsKey(13)){
            Stroke[]str = Works_Strokes[13];
            foreach (Stroke s in str){
                // Null slots are skipped, so a stored array with empty entries adds only real
                // strokes.
                if(s != null)
                    WorkSpace.Strokes.Add(s);
            }
        }

        // Leaving DOWN next time files the canvas under 13.
        Last_Button_Num = 13;
    }

    /// <summary>
    /// The RIGHT tab uses key 15 and LEFT uses 14, so the keys do not follow the order in which
    /// these handlers appear.
    /// </summary>
    private void Menu_Button_RIGHT_Checked(object sender, RoutedEventArgs e)
    {
        // This handler passes 15, matching the key used in its save and restore.
        Change_Selected_Button(15);

        // WorkSpaceの画面を保存する
        if(!Works.ContainsKey(Last_Button_Num))
            Works.Add(Last_Button_Num, new UIElement[100]);
        Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];
        WorkSpace.Children.CopyTo(Works[Last_Button_Num],0);
        WorkSpace.Children.Clear();

        // WorkSpaceで>RIGHT>の画面を表示する
        if(Works.ContainsKey(15)){
            // Shows the page saved under 15 when one exists.
            UIElement[] uie = Works[15];
            foreach (UIElement u in uie){
                if(u != null)
                    WorkSpace.Children.Add(u);
            }
        }

        if(!Works_Strokes.ContainsKey(Last_Button_Num))
            Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
        Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];
        WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num],0);
        WorkSpace.Strokes.Clear();

        if(Works_Strokes.ContainsKey(15)){
            Stroke[]str = Works_Strokes[15];
            foreach (Stroke s in str){
                if(s != null)
                    WorkSpace.Strokes.Add(s);
            }
        }

        // Records 15 so the next switch saves the RIGHT page.
        Last_Button_Num = 15;
    }

    /// <summary>
    /// The LEFT tab uses page key 14.
    /// </summary>
    private void Menu_Button_LEFT_Checked(object sender, RoutedEventArgs e)
    {
        // Passes 14, matching the key this handler restores.
        Change_Selected_Button(14);

        // WorkSpaceの画面を保存する
        if(!Works.ContainsKey(Last_Button_Num))
            Works.Add(Last_Button_Num, new UIElement[100]);
        Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];
        WorkSpace.Children.CopyTo(Works[Last_Button_Num],0);
        WorkSpace.Children.Clear();

        // WorkSpaceで>LEFT>の画面を表示する
        if(Works.ContainsKey(14)){
            // Puts back the element objects that were saved under 14.
            UIElement[] uie = Works[14];
            foreach (UIElement u in uie){
                if(u != null)
                    WorkSpace.Children.Add(u);
            }
        }

        if(!Works_Strokes.ContainsKey(Last_Button_Num))
            Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
        Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];
        WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num],0);
        WorkSpace.Strokes.Clear();

        if(Works_Strokes.ContainsKey(14)){
            Stroke[]str = Works_Strokes[14];
            foreach (Stroke s in str){
                if(s != null)
                    WorkSpace.Strokes.Add(s);
            }
        }

        // The next switch saves the canvas under 14.
        Last_Button_Num = 14;
    }

    /// <summary>
    /// The MENU tab uses page key 16, the last key before the outer port tabs.
    /// </summary>
    private void Menu_Button_MENU_Checked(object sender, RoutedEventArgs e)
    {
        // Passes 16, the same key used throughout this handler.
        Change_Selected_Button(16);

        // WorkSpaceの画面を保存する
        if(!Works.ContainsKey(Last_Button_Num))
            Works.Add(Last_Button_Num, new UIElement[100]);
        Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];
        WorkSpace.Children.CopyTo(Works[Last_Button_Num],0);
        WorkSpace.Children.Clear();

        // WorkSpaceで>MENU>の画面を表示する
        if(Works.ContainsKey(16)){
            // Shows the saved MENU page, or leaves the canvas blank.
            UIElement[] uie = Works[16];
            foreach (UIElement u in uie){
                if(u != null)
                    WorkSpace.Children.Add(u);
            }
        }

        if(!Works_Strokes.ContainsKey(Last_Button_Num))
            Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
        Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];
        WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num],0);
        WorkSpace.Strokes.Clear();

        if(Works_Strokes.ContainsKey(16)){
            Stroke[]str = Works_Strokes[16];
            foreach (Stroke s in str){
                if(s != null)
                    WorkSpace.Strokes.Add(s);
            }
        }

        // Records 16 as the key for the next save.
        Last_Button_Num = 16;
    }

    /// <summary>
    /// The outer port tabs use keys 16 plus the port number. For port 1 that gives 17, and so on up
    /// to 24 for port 8.
    /// </summary>
    private void Menu_Button_OuterPort1_Checked(object sender, RoutedEventArgs e)
    {
        // Passes key 17, which this handler also restores and records.
        Change_Selected_Button(17);

        // WorkSpaceの画面を保存する
        if(!Works.ContainsKey(Last_Button_Num))
            Works.Add(Last_Button_Num, new UIElement[100]);
        Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];
        WorkSpace.Children.CopyTo(Works[Last_Button_Num],0);
        WorkSpace.Children.Clear();

        // WorkSpaceで>Outer[1]>の画面を表示する
        if(Works.ContainsKey(17)){
            // Restores port 1's page under key 17, or leaves it blank if none was saved.
            UIElement[] uie = Works[17];
            foreach (UIElement u in uie){
                if(u != null)
                    WorkSpace.Children.Add(u);
            }
        }

        if(!Works_Strokes.ContainsKey(Last_Button_Num))
            Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
        Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];
        WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num],0);
        WorkSpace.Strokes.Clear();

        if(Works_Strokes.ContainsKey(17)){
            Stroke[]str = Works_Strokes[17];
            foreach (Stroke s in str){
                if(s != null)
                    WorkSpace.Strokes.Add(s);
            }
        }

        // The next switch saves the canvas as port 1's page.
        Last_Button_Num = 17;
    }

    /// <summary>
    /// Port 2 uses key 18, following the rule of 16 plus the port number.
    /// </summary>
    private void Menu_Button_OuterPort2_Checked(object sender, RoutedEventArgs e)
    {
        Change_Selected_Button(18);

        // WorkSpaceの画面を保存する
        if(!Works.ContainsKey(Last_Button_Num))
            Works.Add(Last_Button_Num, new UIElement[100]);
        Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];
        WorkSpace.Children.CopyTo(Works[Last_Button_Num],0);
        WorkSpace.Children.Clear();

        // WorkSpaceで>Outer[2]>の画面を表示する
        if(Works.ContainsKey(18)){
            // Shows the page saved under 18, if any.
            UIElement[] uie = Works[18];
            foreach (UIElement u in uie){
                if(u != null)
                    WorkSpace.Children.Add(u);
            }
        }

        if(!Works_Strokes.ContainsKey(Last_Button_Num))
            Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
        Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];
        WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num],0);
        WorkSpace.Strokes.Clear();

        if(Works_Strokes.ContainsKey(18)){
            Stroke[]str = Works_Strokes[18];
            foreach (Stroke s in str){
                if(s != null)
                    WorkSpace.Strokes.Add(s);
            }
        }

        Last_Button_Num = 18;
    }

    /// <summary>
    /// Port 3 uses key 19.
    /// </summary>
    private void Menu_Button_OuterPort3_Checked(object sender, RoutedEventArgs e)
    {
        Change_Selected_Button(19);

        // WorkSpaceの画面を保存する
        if(!Works.ContainsKey(Last_Button_Num))
            Works.Add(Last_Button_Num, new UIElement[100]);
        Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];
        WorkSpace.Children.CopyTo(Works[Last_Button_Num],0);
        WorkSpace.Children.Clear();

        // WorkSpaceで>Outer[3]>の画面を表示する
        if(Works.ContainsKey(19)){
            // Restores the elements saved under 19.
            UIElement[] uie = Works[19];
            foreach (UIElement u in uie){
                if(u != null)
                    WorkSpace.Children.Add(u);
            }
        }

        if(!Works_Strokes.ContainsKey(Last_Button_Num))
            Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
        Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];
        WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num],0);
        WorkSpace.Strokes.Clear();

        if(Works_Strokes.ContainsKey(19)){
            Stroke[]str = Works_Strokes[19];
            foreach (Stroke s in str){
                if(s != null)
                    WorkSpace.Strokes.Add(s);
            }
        }

        Last_Button_Num = 19;
    }

    /// <summary>
    /// Port 4 uses key 20.
    /// </summary>
    private void Menu_Button_OuterPort4_Checked(object sender, RoutedEventArgs e)
    {
        Change_Selected_Button(20);

        // WorkSpaceの画面を保存する
        if(!Works.ContainsKey(Last_Button_Num))
            Works.Add(Last_Button_Num, new UIElement[100]);
        Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];
        WorkSpace.Children.CopyTo(Works[Last_Button_Num],0);
        WorkSpace.Children.Clear();

        // WorkSpaceで>Outer[4]>の画面を表示する
        if(Works.ContainsKey(20)){
            // Restores the page saved under 20.
            UIElement[] uie = Works[20];
            foreach (UIElement u in uie){
                if(u != null)
                    WorkSpace.Children.Add(u);
            }
        }

        if(!Works_Strokes.ContainsKey(Last_Button_Num))
            Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
        Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];
        WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num],0);
        WorkSpace.Strokes.Clear();

        if(Works_Strokes.ContainsKey(20)){
            Stroke[]str = Works_Strokes[20];
            foreach (Stroke s in str){
                if(s != null)
                    WorkSpace.Strokes.Add(s);
            }
        }

        Last_Button_Num = 20;
    }

    /// <summary>
    /// Port 5 uses key 21.
    /// </summary>
    private void Menu_Button_OuterPort5_Checked(object sender, RoutedEventArgs e)
    {
        Change_Selected_Button(21);

        // WorkSpaceの画面を保存する
        if(!Works.ContainsKey(Last_Button_Num))
            Works.Add(Last_Button_Num, new UIElement[100]);
        Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];
        WorkSpace.Children.CopyTo(Works[Last_Button_Num],0);
        WorkSpace.Children.Clear();

        // WorkSpaceで>Outer[5]>の画面を表示する
        if(Works.ContainsKey(21)){
            // Restores the page saved under 21, if any.
            UIElement[] uie = Works[21];
            foreach (UIElement u in uie){
                if(u != null)
                    WorkSpace.Children.Add(u);
            }
        }

        if(!Works_Strokes.ContainsKey(Last_Button_Num))
            Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
        Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];
        WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num],0);
        WorkSpace.Strokes.Clear();

        if(Works_Strokes.ContainsKey(21)){
            Stroke[]str = Works_Strokes[21];
            foreach (Stroke s in str){
                if(s != null)
                    WorkSpace.Strokes.Add(s);
            }
        }

        Last_Button_Num = 21;
    }

    /// <summary>
    /// Port 6 uses key 22.
    /// </summary>
    private void Menu_Button_OuterPort6_Checked(object sender, RoutedEventArgs e)
    {
        Change_Selected_Button(22);

        // WorkSpaceの画面を保存する
        if(!Works.ContainsKey(Last_Button_Num))
            Works.Add(Last_Button_Num, new UIElement[100]);
        Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];
        WorkSpace.Children.CopyTo(Works[Last_Button_Num],0);
        WorkSpace.Children.Clear();

        // WorkSpaceで>Outer[6]>の画面を表示する
        if(Works.ContainsKey(22)){
            // Shows port 6's saved elements.
            UIElement[] uie = Works[22];
            foreach (UIElement u in uie){
                if(u != null)
                    WorkSpace.Children.Add(u);
            }
        }

        if(!Works_Strokes.ContainsKey(Last_Button_Num))
            Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
        Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];
        WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num],0);
        WorkSpace.Strokes.Clear();

        if(Works_Strokes.ContainsKey(22)){
            Stroke[]str = Works_Strokes[22];
            foreach (Stroke s in str){
                if(s != null)
                    WorkSpace.Strokes.Add(s);
            }
        }

        Last_Button_Num = 22;
    }

    /// <summary>
    /// Port 7 uses key 23.
    /// </summary>
    private void Menu_Button_OuterPort7_Checked(object sender, RoutedEventArgs e)
    {
        Change_Selected_Button(23);

        // WorkSpaceの画面を保存する
        if(!Works.ContainsKey(Last_Button_Num))
            Works.Add(Last_Button_Num, new UIElement[100]);
        Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];
        WorkSpace.Children.CopyTo(Works[Last_Button_Num],0);
        WorkSpace.Children.Clear();

        // WorkSpaceで>Outer[7]>の画面を表示する
        if(Works.ContainsKey(23)){
            // Restores the page saved under 23.
            UIElement[] uie = Works[23];
            foreach (UIElement u in uie){
                if(u != null)
                    WorkSpace.Children.Add(u);
            }
        }

        if(!Works_Strokes.ContainsKey(Last_Button_Num))
            Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
        Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];
        WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num],0);
        WorkSpace.Strokes.Clear();

        if(Works_Strokes.ContainsKey(23)){
            Stroke[]str = Works_Strokes[23];
            foreach (Stroke s in str){
                if(s != null)
                    WorkSpace.Strokes.Add(s);
            }
        }

        Last_Button_Num = 23;
    }

    /// <summary>
    /// Port 8 uses key 24, the highest page key in this class.
    /// </summary>
    private void Menu_Button_OuterPort8_Checked(object sender, RoutedEventArgs e)
    {
        Change_Selected_Button(24);

        // WorkSpaceの画面を保存する
        if(!Works.ContainsKey(Last_Button_Num))
            Works.Add(Last_Button_Num, new UIElement[100]);
        Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];
        WorkSpace.Children.CopyTo(Works[Last_Button_Num],0);
        WorkSpace.Children.Clear();

        // WorkSpaceで>Outer[8]>の画面を表示する
        if(Works.ContainsKey(24)){
            // Restores port 8's elements, or leaves the canvas blank on the first visit.
            UIElement[] uie = Works[24];
            foreach (UIElement u in uie){
                if(u != null)
                    WorkSpace.Children.Add(u);
            }
        }

        if(!Works_Strokes.ContainsKey(Last_Button_Num))
            Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
        Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];
        WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num],0);
        WorkSpace.Strokes.Clear();

        if(Works_Strokes.ContainsKey(24)){
            Stroke[]str = Works_Strokes[24];
            foreach (Stroke s in str){
                if(s != null)
                    WorkSpace.Strokes.Add(s);
            }
        }

        // Records 24 so the next switch saves port 8's page.
        Last_Button_Num = 24;
    }

    /// <summary>
    /// Only checks the matching menu tab; any page swap is left to that tab's Checked handling.
    /// Setting IsChecked to true when it is already true changes nothing and raises no Checked
    /// event.
    /// </summary>
    private void Button_1_Clicked(object sender, RoutedEventArgs e)
    {
        Menu_Button1.IsChecked = true;

    }
    /// <summary>
    /// Selects menu tab 2 by checking it.
    /// </summary>
    private void Button_2_Clicked(object sender, RoutedEventArgs e)
    {
        Menu_Button2.IsChecked = true;

    }
    /// <summary>
    /// Selects menu tab 3.
    /// </summary>
    private void Button_3_Clicked(object sender, RoutedEventArgs e)
    {
        Menu_Button3.IsChecked = true;

    }
    /// <summary>
    /// Selects menu tab 4.
    /// </summary>
    private void Button_4_Clicked(object sender, RoutedEventArgs e)
    {
        Menu_Button4.IsChecked = true;

    }
    /// <summary>
    /// Selects menu tab 5.
    /// </summary>
    private void Button_5_Clicked(object sender, RoutedEventArgs e)
    {
        Menu_Button5.IsChecked = true;

    }
    /// <summary>
    /// Selects menu tab 6.
    /// </summary>
    private void Button_6_Clicked(object sender, RoutedEventArgs e)
    {
        Menu_Button6.IsChecked = true;

    }
    /// <summary>
    /// Selects menu tab 7.
    /// </summary>
    private void Button_7_Clicked(object sender, RoutedEventArgs e)
    {
        Menu_Button7.IsChecked = true;

    }
    /// <summary>
    /// Selects menu tab 8.
    /// </summary>
    private void Button_8_Clicked(object sender, RoutedEventArgs e)
    {
        Menu_Button8.IsChecked = true;

    }
    /// <summary>
    /// Checking Menu_Button9 runs the key 9 handler above when the tab was not already checked.
    /// </summary>
    private void Button_9_Clicked(object sender, RoutedEventArgs e)
    {
        Menu_Button9.IsChecked = true;

    }
    /// <summary>
    /// Checking Menu_Button0 runs the key 0 handler above when the tab was not already checked.
    /// </summary>
    private void Button_0_Clicked(object sender, RoutedEventArgs e)
    {
        Menu_Button0.IsChecked = true;
    }


}
}
