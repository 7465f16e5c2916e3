/*
 * Builds a branching list of questions and results in a WPF window, saves it to a text file and
 * loads it back for editing. The user first picks how many answers each question has, then
 * ButtonClick adds rows of controls to the grid gright: a numbered button, a title box and a type
 * combo for each question, and an answer box with a target-question combo for each answer.
 * Controls are kept in parallel lists in creation order, so textlist holds blocks of one title
 * plus NumOquestpos answers and towitch holds blocks of NumOquestpos targets; taking and
 * button_Click both depend on that layout. taking turns the controls into question objects, checks
 * them and writes the file, while button_Click reads the same format and rebuilds the controls,
 * after which ButtonClick keeps adding rows. Reset_Click removes every added control and returns
 * the window to its first stage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using Microsoft.Win32;
using System.ComponentModel;

namespace list_maker
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
   public partial class MainWindow : Window
    {
       /// <summary>
       /// Set to "yes" just before a loaded list is shown and back to "no" inside that branch.
       /// </summary>
       string canthisgo="no";
        /// <summary>
        /// Every control added at run time, so a single pass can place them all on gright and
        /// Reset_Click can remove them together; being in this list also marks a control as already
        /// set up, which the build loops test with Contains.
        /// </summary>
        List<Control> controllist = new List<Control>();
        /// <summary>
        /// One type combo per question, in question order, holding the items "quest" and "res".
        /// </summary>
        List<ComboBox> typelist = new List<ComboBox>();
        ComboBoxItem resoult = new ComboBoxItem { Content = "awns" };
        ItemsControl help = new ItemsControl();
        ComboBoxItem ques1 = new ComboBoxItem { Content = "quest" };
        /// <summary>
        /// One target combo per answer, in the same order as the answer boxes in textlist; its
        /// items are question numbers counted from 1, so SelectedIndex + 1 is the chosen target.
        /// </summary>
        List<ComboBox> towitch = new List<ComboBox>();
        /// <summary>
        /// Picks how many question rows one "more" click adds; its items run from 1 to 100, so
        /// SelectedIndex + 1 is the count.
        /// </summary>
        ComboBox howmany = new ComboBox { HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top }; // here we make a combobox or dropdown bar
        Button store = new Button { HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top };
        /// <summary>
        /// Filled by taking from the controls, written out, then emptied again on every path
        /// through taking.
        /// </summary>
        List<question> questlist = new List<question>();
        /// <summary>
        /// Holds every title and answer box in creation order: a title box, then NumOquestpos
        /// answer boxes, repeated for each question.
        /// </summary>
        List<TextBox> textlist = new List<TextBox>();//here i make a new list wich will save the texts we will need
        List<ComboBoxItem> comboboxitemlist = new List<ComboBoxItem>();
        
        public struct listsave
		{
			public List<question> qulist;
		};
		public class question		//this class holds one question or result
        {	
            public string title { get; set; }
            public List<string> awnsers { get; set; }
            /// <summary>
            /// One target question number per answer, counted from 1, in the same order as awnsers.
            /// </summary>
            public List<int> go { get; set; }
            /// <summary>
            /// 0 for a question and 1 for a result; taking sets 3 when the title is empty.
            /// </summary>
            public int isresoult { get; set; }
            /// <summary>
            /// Position of the question counted from 1; the values in go refer to this number.
            /// </summary>
            public int questnum { get; set; }
            /// <summary>
            /// "y" once taking finds the question is question 1 or is named as a target by some
            /// titled question, otherwise "n".
            /// </summary>
            public string iscalledtoy_n { get; set; }


        }
       /// <summary>
       /// Path picked in the open dialog; it stays empty when the dialog is cancelled, which
       /// button_Click treats as no file.
       /// </summary>
       string file = "";//default file name
       /// <summary>
       /// 0 until the first rows exist and 1 afterwards; this switches ButtonClick from building
       /// the first question to adding more rows.
       /// </summary>
       int stage=0;	//we only can have 2 stages
       /// <summary>
       /// 0 means no problem found; each failed check in taking overwrites it, so the message shown
       /// belongs to the last check that failed.
       /// </summary>
       int breakit=0;//breakit 2-results 4-title 5-goingto_title 6-starter_title 3- first result
       /// <summary>
       /// Answers per question, fixed once the first rows are built or a file is loaded; every
       /// block in textlist and towitch has this size.
       /// </summary>
       int NumOquestpos=0;
       /// <summary>
       /// Question count read from the header of a loaded file.
       /// </summary>
       int numOlines=0;	//this number will hold readed lines
       /// <summary>
       /// Questions read from a file by button_Click before the rows are rebuilt from them.
       /// </summary>
       List<question> qulist = new List<question>();
       /// <summary>
       /// The number the next question row will get, so it stays one more than the number of
       /// questions shown; taking creates questions 1 to linenumber - 1 from it.
       /// </summary>
       int linenumber = 0;
       int place = 0;          //things to help  with array storage
       int blockstart = 0;	   //things to help  with array storage
       int blockend = 0; //things to help  with array storage
       int count = 0;	//things to help  with array storage
       /// <summary>
       /// Thickness is a struct, so each assignment to a control's Margin copies the current value;
       /// the code moves this one value between columns and rows and reassigns it, and controls
       /// placed earlier keep their position.
       /// </summary>
       Thickness margin = new Thickness();	//this will be used to set the margin of a item
       public MainWindow()
        {

            help.Items.Add(ques1);
            help.Items.Add(resoult);//here we add some
            // Index 0 holds the value 1 in howmany, so each "more" click adds one row unless the
            // user picks a bigger number.
            howmany.SelectedIndex = 0;       //values in lists and set them as selected
            linenumber = 1;          //this number is the line where we are so stuff get put in right places
            // Left 40 is the column of the title and answer boxes; the code also uses Left 0 for
            // the number buttons, 160 for howmany and 550 for the combos.
            margin.Left = 40;
            margin.Top = 10;
            margin.Right = 0;
            margin.Bottom = 0;
            // The named controls such as but and comboBox exist only after InitializeComponent, so
            // the handlers are hooked up after this call.
            InitializeComponent();
            mainwindow.Closing += MainWindow_Closing;
            but.Click += ButtonClick;      //this is the place wich deals with our primary button so stuff know where to go when its pressed
            reset.Click += Reset_Click;
            but.IsEnabled = true;               //this makes a button clickable
            window1_goto.Click += Window1_goto_Click;
            // comboBox, which picks answers per question, gets 2 to 100 while howmany gets 1 to
            // 100, so comboBox.SelectedIndex + 2 and howmany.SelectedIndex + 1 give the chosen
            // numbers; index 0 in comboBox means two answers.
            for (int i = 1; i <= 100; i++)	 //this will put 100 values in a list
            {
                if (i != 1)
                {
                    comboBox.Items.Add(new ComboBoxItem { Content = i });
                }
                howmany.Items.Add(new ComboBoxItem { Content = i });
            }

            takeit.Click += taking;
        }

        /// <summary>
        /// Removes every added control, empties the control lists and the loaded questions, and
        /// brings back comboBox and the first-stage buttons; NumOquestpos is kept and is set again
        /// by the next build or load.
        /// </summary>
        private void Reset_Click(object sender, RoutedEventArgs e)
        {   //here the whole application will be changed back to the state as just after the applcation is open
            foreach (Control i in controllist)
            {
                gright.Children.Remove(i);
            }
            qulist.Clear();
            gright.Children.Remove(howmany);
            controllist.Clear();
            towitch.Clear();
            textlist.Clear();
            typelist.Clear();
            doyouwant.Visibility = Visibility.Visible;
            reset.Visibility = Visibility.Hidden;       //the whole reset is here.basicaly just puting things where they where //when app started 
            texty.Visibility = Visibility.Hidden;       //wich at the moment is errors and info to User on what things mean 
            takeit.Visibility = Visibility.Hidden;       //button wich take the question list
            label.Visibility = Visibility.Hidden;
            linenumber = 1;
            howmany.SelectedIndex = 0;
            comboBox.SelectedIndex = -1;
            comboBox.Visibility = Visibility.Visible;
            stage = 0;
            but.Visibility = Visibility.Visible;
            // comboBox was taken off gright when the rows were built, so it is put back here for
            // the next choice.
            gright.Children.Add(comboBox);
            // Places but at the top left of the emptied grid, then margin goes back to the start
            // values set in the constructor so the next build begins at the same spot.
            margin.Top = 20;
            margin.Left = 0;
            but.Margin = margin;
            but.Content = "make a new list";
            margin.Left = 40;
            margin.Top = 10;
            button.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Environment.Exit ends the whole process, so closing this window also closes any other
        /// window the program still has open.
        /// </summary>
        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            // here just end the application
            Environment.Exit(0);
        }
        private void Window1_goto_Click(object sender, RoutedEventArgs e)//here we move to another window
        {
            // The main window stays hidden; ShowDialog blocks here until Window1 is closed.
            Hide();
            Window1 w1 = new Window1();
            w1.ShowDialog();//show this new window
        }
        /// <summary>
        /// Turns the rows into question objects in questlist, checks that the list can be followed
        /// from question 1 to a result, then shows an error or asks where to save. Placeholder text
        /// is blanked first and put back at the end on both paths, so the boxes look as they did
        /// before.
        /// </summary>
        private void taking(object sender, RoutedEventArgs e)
        {
            breakit=0;
            place = 0;
            foreach (TextBox i in textlist)//from here we convert the lists into objects
            {	//here we clear the texts that havent been used and that still have placeholder titles
                // Placeholder boxes are told apart by their foreground brush, not by their text,
                // so a user who types the placeholder words keeps them.
                if (i.Foreground == System.Windows.SystemColors.GradientActiveCaptionBrush)
                {
                    i.Text = "";
                }
            }
            // Questions are numbered 1 to linenumber - 1, matching the number buttons.
            for (int i = 1; i < linenumber; i++)
            {
                questlist.Add(new question { questnum = i });
            }
            foreach (ComboBox i in typelist)
            {
                // The Nth combo in typelist is the type of question N. Its SelectedIndex is stored
                // directly as the type: 0 means question, 1 means result.
                place++;
                foreach (question iress in questlist)
                {
                    if (iress.questnum == place)
                    {
                        // A combo with no selection leaves isresoult at its default 0, which is a
                        // question.
                        if (i.SelectedIndex == -1)
                        {
                            break;
                        }
                        iress.isresoult = i.SelectedIndex;
                        break;
                    }
                }
            }
            foreach (question iress in questlist)
            {
                // Each question gets fresh target and answer lists before they are filled from the
                // controls below.
                iress.go = new List<int>();
            }
            blockstart = 1; //blockstart is just a varible for determining our tasks
            // blockstart and blockend mark the half-open range of towitch positions that belong to
            // the current question. With 3 answers, question 1 takes positions 1 to 3 and question
            // 2 takes 4 to 6.
            blockend = 1 + NumOquestpos;
            foreach (question iress in questlist)//here we go trough each question and leave the instructions wich they lead to
            {
                // Each question scans towitch from the start and keeps only the positions in its
                // block. Example with NumOquestpos 2 and three questions: question 1 takes
                // positions 1 and 2, and reaching position 3 moves the block to 3 and 4 and
                // breaks; question 2 takes 3 and 4 and moves the block to 5 and 6; question 3
                // takes 5 and 6 and the loop ends without moving the block.
                place = 1;
                foreach (ComboBox ctp in towitch)
                {
                    if (place >= blockstart && place < blockend)
                    {//the instructions for when they lead where
                        // Target items start at 1, so index 0 stands for question 1; a combo with
                        // no selection gives 0.
                        iress.go.Add(ctp.SelectedIndex + 1);
                    }
                    else if (place >= blockend)
                    {//here I am using variables blockstart and blockend to say when when we transition to a new question
                        blockstart = blockstart + NumOquestpos;
                        blockend = blockend + NumOquestpos;
                        break;
                    }
                    place++;
                }
            }
            place = 1;
            blockstart = 1;
            // Blocks in textlist are one longer than in towitch because each starts with the
            // title. With NumOquestpos 2, question 1 uses box 1 as its title and boxes 2 and 3 as
            // answers, and the block then moves to 4 to 6 for question 2.
            blockend = 1 + NumOquestpos;//here we do the strucutring of answers into each question with the help of variables
            foreach (question iress in questlist)
            {
                iress.awnsers = new List<string>();
            }
            foreach (question iress in questlist)
            {
                place = 1;
                foreach (TextBox i in textlist)
                {
                    // The title test comes first, so the box at blockstart is never taken as an
                    // answer; answers are the boxes blockstart + 1 to blockend, inclusive.
                    if (blockstart == place)
                    {   //from varible specifics i determin what question to put the text to and do exaclty that 
                        iress.title = i.Text;
                    }
                    else if (place >= blockstart && place <= blockend)
                    {
                        iress.awnsers.Add(i.Text);
                    }
                    else if (place > blockend)
                    {
                        break;
                    }
                    place++;//blockstart and blockend keep track of array start and array end
                }
                // The block moves by NumOquestpos + 1, one title plus its answers.
                blockstart = blockstart + NumOquestpos + 1;
                blockend = blockend + NumOquestpos + 1;
            }
            foreach (question iress in questlist)//if u dont add a title
            {                       //to a question the app will set its type to 3 meaning unused
                // Placeholders were blanked at the start, so a title still showing its placeholder
                // counts as empty here.
                if (iress.title == "")
                {
                    iress.isresoult = 3;
                }
            }
            breakit=0;
            
            foreach (question iress in questlist)
            {
                // Every question starts as not reached; only the pass below marks questions as
                // reached.
                iress.iscalledtoy_n = "n";
            }
            foreach (question iress in questlist)//here we look at all of the questions
            {
                if (iress.questnum == 1)
                {   //we determin that the first one is always the starter question and mark it as nesesary
                    iress.iscalledtoy_n = "y";
                    // These codes are set in the same loop that marks targets, so a 5 found later
                    // in the loop can overwrite a 6 or 3 set here.
                    if (iress.isresoult == 3)
                    {
                        breakit = 6;
                    }
                    if (iress.isresoult == 1)
                    {
                        breakit = 3;
                    }
                }
                // Every titled question, result or not and reached or not, marks all of its
                // targets, including the target of a blank answer, since that answer's combo still
                // holds a selection.
                if (iress.isresoult == 3)
                {
                }
                else
                {
                    foreach (int f in iress.go)
                    {
                        foreach (question u in questlist)
                        {
                            if (u.questnum == f)
                            {
                                u.iscalledtoy_n = "y";//here we say that this question is used
                            }
                            if (u.isresoult == 3)
                            {
                                    if (u.questnum == f)
                                    {
                                        // breakit becomes 5 when any titled question names an
                                        // untitled one as a target.
                                        breakit = 5;
                                    }
                            }
                        }
                    }
                }
            }
            foreach (question iress in questlist)//this is to insure 
            {                   //that every used question has an answer
                // A reached question must have at least one answer with text, otherwise breakit
                // becomes 4; results are not checked here.
                if (iress.iscalledtoy_n == "y")
                {
                    if (iress.isresoult == 0)
                    {
                        count = 0;
                        foreach (string seetitle in iress.awnsers)
                        {
                            if (seetitle == "")
                            {

                            }
                            else
                            {
                                count++;
                            }
                        }
                        if (count == 0)
                        {
                            breakit=4;
                        }
                    }
                }
            }
            count = 0;
            // Counts reached results; when there are none the list has no ending, and breakit 2
            // overwrites any code set earlier.
            foreach (question iress in questlist)
            {
                if (iress.iscalledtoy_n == "y")
                {
                    if (iress.isresoult == 1)
                    {
                        count++;
                    }
                }
            }//here we check if We ever put a resoult
            if (count == 0)
            {
                breakit = 2;
            }
            // The checks run in a fixed order and each overwrites breakit, so only one message
            // appears: 2 wins over 4, and 4 wins over 3, 5 or 6.
            if (breakit != 0)
            {//here we check the break case and tell the user where is the problem
                // Nothing is saved, and questlist is emptied so the next call starts from an empty
                // list.
                questlist.Clear();
                if (breakit == 2)
                {
                    texty.Visibility = Visibility.Visible;
                    texty.Content = "you cant have a questionlist without a result";
                }
                else if (breakit == 4)
                {
                    texty.Visibility = Visibility.Visible;
                    texty.Content = "you asked for a question without a title";
                }
                else if (breakit == 5)
                {
                    texty.Visibility = Visibility.Visible;
                    texty.Content = "you asked for a item without a title";
                }
                else if (breakit == 6)
                {
                    texty.Visibility = Visibility.Visible;
                    texty.Content = "the starter question doesn't have a title";
                }
                else if (breakit == 3)
                {
                    texty.Visibility = Visibility.Visible;
                    texty.Content = "the first question cant be a result";
                }
                // il counts 1 to NumOquestpos + 1 within each block, so il 1 is a title box; the
                // boxes blanked at the start still carry the placeholder brush, so only their text
                // needs restoring.
                int il = 0;
                foreach (TextBox i in textlist)
                {   //here the placeholder texts are put back in the empty fields
                    il++;
                    if (i.Text == "")
                    {
                        if (il == 1)
                        {
                            i.Text = "<-questionnumber -type the question/result here - select if this is a question/result->";
                        }
                        else
                        {
                            i.Text = "type a possible answer here - select to what question/result it goes to->";
                        }
                    }
                    if (il == NumOquestpos + 1)
                    {
                        il = 0;
                    }
                }
            }
            else
            {
                // If the dialog is cancelled FileName stays empty and nothing is written, but the
                // placeholders below are still restored.
                var doit = new SaveFileDialog();
                doit.FileName = "";
                doit.Filter = "Text File | *.txt";
                doit.ShowDialog();
                if (doit.FileName != "")                  
                {//so since the filename isnt empty and there are no problems we go ahead and start saving
                    // OpenFile returns the stream for the chosen path; Close further down flushes
                    // the writer and lets go of the file.
                    StreamWriter namewrite = new StreamWriter(doit.OpenFile());
                    texty.Visibility = Visibility.Visible;
                    texty.Content = "it is saved";//our question list
                    // Layout read back by button_Click: the header line, answers per question and
                    // question count, then for each question its title, number, type, NumOquestpos
                    // answer lines, a marker line, NumOquestpos target numbers and another marker,
                    // and "end" at the very end.
                    namewrite.Write("this is a list\r\n"); //begin of header
                    namewrite.Write(NumOquestpos + "\r\n");
                    // linenumber - 1 is the number of questions.
                    namewrite.Write(linenumber - 1 + "\r\n");
                    foreach (question iress in questlist)   //go trough all the questions
                    {
                        namewrite.Write(iress.title + "\r\n");  //we now save a title
                        namewrite.Write(iress.questnum + "\r\n");//the question number
                        namewrite.Write(iress.isresoult + "\r\n");//what type does this have
                        foreach (string k in iress.awnsers)
                        {           //the awnsers to the questions
                            namewrite.Write(k + "\r\n");
                        }
                        namewrite.Write("end o awnsers\r\n");//this is here so when reading the file we see that no more awnsers come
                        foreach (int i in iress.go)
                        {
                            namewrite.Write(i + "\r\n");//this is just the go to values aka where it goes
                        }
                        namewrite.Write("end o go\r\n");//so we know when no more go is there
                    }
                    namewrite.Write("end");//so we see there is nothing else left
                    namewrite.Close();
                }
                questlist.Clear();//here we empty the questlist as tis no longer useful
                // g is the position in the current block: in the first block it runs from 0 to
                // NumOquestpos with 0 as the title, and each later title falls into the else
                // branch, which sets g to 1 so the answers after it count on from 1. With
                // NumOquestpos 2, boxes 0, 3 and 6 get the title text and the others the answer
                // text.
                int g = 0;
                foreach (TextBox i in textlist)
                {           //put the placeholders back in every empty field
                    if (g <= NumOquestpos)
                    {
                        if (i.Text == "")
                        {
                            i.Foreground = SystemColors.GradientActiveCaptionBrush;
                            if (g == 0)
                            {
                                i.Text = "<-questionnumber -type the question/result here - select if this is a question/result->";
                            }
                            else
                            {
                                i.Text = "type a possible answer here - select to what question/result it goes to->";
                            }
                        }
                        g++;
                    }
                    else
                    {
                        if (i.Text == "")
                        {
                            i.Foreground = SystemColors.GradientActiveCaptionBrush;
                            i.Text = "<-questionnumber -type the question/result here - select if this is a question/result->";
                        }
                        g = 1;
                    }
                }

            }
        }
        /// <summary>
        /// In stage 0, builds the first question from the answer count chosen in comboBox and moves
        /// to stage 1; in stage 1 it is the "more" button, appending howmany rows and extending
        /// every target combo with the new question numbers.
        /// </summary>
        private void ButtonClick(object sender, RoutedEventArgs e)//what happens when we press the button
        {
            if (stage == 0)
            {
                // Nothing happens until an answer count is picked.
                if (comboBox.SelectedIndex == -1)
                {
                }
                else
                {
                    doyouwant.Visibility = Visibility.Hidden;
                    reset.Visibility = Visibility.Visible;
                    takeit.Visibility = Visibility.Visible;
                    button.Visibility = Visibility.Hidden;
                    controllist.Add(howmany);
                    // comboBox items start at 2, so index 0 gives two answers per question.
                    NumOquestpos = comboBox.SelectedIndex + 2;
                    but.Content = "more";
                    margin.Top = margin.Top + 10;
                    // A row puts the number button at Left 0, the title box at Left 40 and the
                    // type combo at Left 550 on one line, then the answer boxes 30 lower, each 25
                    // below the one before, with a target combo at Left 550 beside each.
                    textlist.Add(new TextBox { Margin = margin, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, Width = 510, Height = 22, IsEnabled = true, Visibility = Visibility.Visible });
                    margin.Left = 0;
                    controllist.Add(new Button { Content = linenumber, Margin = margin, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top });
                    margin.Left = 550;
                    typelist.Add(new ComboBox { Margin = margin, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, IsEnabled = true, Width = 40 });
                    // Only combos not yet in controllist get their items, so no type combo is
                    // filled twice.
                    foreach (ComboBox comb in typelist)
                    {
                        if (controllist.Contains(comb))
                        {

                        }
                        else
                        {
                            comb.Items.Add("quest");
                            comb.Items.Add("res");
                            comb.SelectedIndex = 0;
                            controllist.Add(comb);
                            gright.Children.Add(comb);
                        }
                    }
                    margin.Left = 40;
                    margin.Top = margin.Top + 30;

                    // but and howmany are moved below each answer row in turn and end up under the
                    // last one, which is where the next "more" rows start.
                    for (int answer = 0; answer < NumOquestpos; answer++)
                    {
                        textlist.Add(new TextBox { Margin = margin, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, Width = 510, Height = 22, IsEnabled = true, Visibility = Visibility.Visible });
                        margin.Left = 550;
                        towitch.Add(new ComboBox { Margin = margin, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, IsEnabled = true, Width = 40 });
                        margin.Left = 40;
                        margin.Top = margin.Top + 25;
                        but.Margin = margin;
                        margin.Left = 160;
                        howmany.Margin = margin;
                        margin.Left = 40;
                        stage = 1;
                    }
                    // Only the first new box is the title; the others get the answer placeholder.
                    int titled = 0;
                    foreach (TextBox olio in textlist)
                    {
                        if (controllist.Contains(olio))
                        { }
                        else
                        {
                            if (titled == 0)
                            {
                                olio.Text = "<-questionnumber -type the question/result here - select if this is a question/result->";
                                titled = 1;
                            }
                            else
                            {
                                olio.Text = "type a possible answer here - select to what question/result it goes to->";
                            }
                            olio.Foreground = SystemColors.GradientActiveCaptionBrush;
                            controllist.Add(olio);
                            olio.LostKeyboardFocus += Item_LostKeyboardFocus;
                            olio.GotKeyboardFocus += Item_GotKeyboardFocus;
                        }
                    }
                    foreach (ComboBox olio in towitch)
                    {
                        if (controllist.Contains(olio))
                        {

                        }
                        else
                        {
                            // linenumber is still 1 here, so each new target combo offers only
                            // question 1; olios is increased inside the Add call.
                            for (int olios = 1; olios < linenumber + 1;)
                            {
                                olio.Items.Add((olios++));
                                olio.SelectedIndex = 0;
                            }
                            controllist.Add(olio);
                        }
                    }
                    linenumber++;//this sets the newline
                    foreach (Control k in controllist)
                    {
                        if (gright.Children.Contains(k))
                        {

                        }
                        else
                        {
                            gright.Children.Add(k);
                        }
                    }


                    // Taking away the answer-count picker keeps NumOquestpos fixed from now on.
                    gright.Children.Remove(comboBox);

                }
            }
            else
            {
                // Adds howmany.SelectedIndex + 1 question rows, each with NumOquestpos answers.
                for (int i = 0; i < howmany.SelectedIndex + 1; i++)
                {
                    margin.Top = margin.Top + 25;
                    textlist.Add(new TextBox { Margin = margin, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, Width = 510, Height = 22, IsEnabled = true, Visibility = Visibility.Visible });
                    margin.Left = 0;
                    // The number button shows linenumber before it is increased, so the rows are
                    // numbered on from the last one.
                    controllist.Add(new Button { Content = linenumber, Margin = margin, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top });
                    linenumber++;
                    margin.Left = 550;
                    typelist.Add(new ComboBox { Margin = margin, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, IsEnabled = true, Width = 40 });
                    margin.Top = margin.Top + 30;
                    // Runs before this row's answer boxes exist, so the only new box is the title
                    // and it gets the title placeholder.
                    foreach (TextBox olio in textlist)
                    {
                        if (controllist.Contains(olio))
                        {

                        }
                        else
                        {
                            olio.Text = "<-questionnumber -type the question/result here - select if this is a question/result->";
                            olio.Foreground = SystemColors.GradientActiveCaptionBrush;
                            olio.LostKeyboardFocus += Item_LostKeyboardFocus;
                            olio.GotKeyboardFocus += Item_GotKeyboardFocus;
                            controllist.Add(olio);
                        }
                    }
                    foreach (ComboBox olio in typelist)
                    {
                        if (gright.Children.Contains(olio))
                        {

                        }
                        else
                        {
                            // Only new combos without items get "quest" and "res" and are put on
                            // the grid.
                            if (olio.Items.Contains("quest"))
                            {

                            }
                            else
                            {
                                if (olio.Items.Count < 3)
                                {
                                    olio.Items.Add("quest");
                                    olio.Items.Add("res");
                                    olio.SelectedIndex = 0;
                                    controllist.Add(olio);
                                    gright.Children.Add(olio);
                                }
                            }
                        }
                    }
                    margin.Left = 40;

                    for (int answer = 0; answer < NumOquestpos; answer++)
                    {
                        textlist.Add(new TextBox { Margin = margin, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, Width = 510, Height = 22, IsEnabled = true, Visibility = Visibility.Visible });
                        margin.Left = 550;
                        towitch.Add(new ComboBox { Margin = margin, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, IsEnabled = true, Width = 40 });
                        margin.Left = 40;
                        margin.Top = margin.Top + 25;
                    }
                    foreach (TextBox olio in textlist)
                    {
                        if (controllist.Contains(olio))
                        {

                        }
                        else
                        {
                            olio.Text = "type a possible answer here - select to what question/result it goes to->";
                            olio.Foreground = SystemColors.GradientActiveCaptionBrush;
                            olio.LostKeyboardFocus += Item_LostKeyboardFocus;
                            olio.GotKeyboardFocus += Item_GotKeyboardFocus;
                            controllist.Add(olio);
                        }
                    }
                    foreach (ComboBox olio in towitch)
                    {

                        if (!controllist.Contains(olio))
                        {
                            controllist.Add(olio);
                            olio.SelectedIndex = 0;
                        }
                        // Every target combo, old and new, gets each number from 1 to linenumber -
                        // 1 it still lacks, so answers in earlier rows can point at the new
                        // questions. Example: after the first build the combos hold 1; adding one
                        // row makes linenumber 3, and each combo gains 2.
                        for (int olios = 1; olios < linenumber; olios++)
                        {
                            if (!olio.Items.Contains(olios))
                            {

                                olio.Items.Add(olios);
                            }
                        }
                    }
                }
                // but goes under the last answer row, the spot the next "more" click starts from.
                but.Margin = margin;
                margin.Left = 160;
                howmany.Margin = margin;
                margin.Left = 40;
                foreach (Control k in controllist)
                {
                    if (gright.Children.Contains(k))
                    {

                    }
                    else
                    {
                        gright.Children.Add(k);
                    }
                }

            }
        }
        private void Item_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
             
            // Only a box showing the placeholder colour is cleared on entry, the same test taking
            // uses. Typed or loaded text is not touched.
            if (tb.Foreground == SystemColors.GradientActiveCaptionBrush)
            {
                tb.Text = "";
               
            }
            // The box is now treated as holding real text until it is emptied again.
            tb.Foreground = SystemColors.ActiveCaptionTextBrush;
        }

        private void Item_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            int ili = 0;
            // An emptied box gets its placeholder back, and its position in textlist decides
            // between the title and answer text.
            if (tb.Text.Length == 0)
            {
                // ili runs 1 to NumOquestpos + 1 and wraps, so 1 marks a title box. With
                // NumOquestpos 2, the 4th and 7th boxes wrap back to 1.
                foreach (TextBox t in textlist)
                {
                    ili++;
                    if (ili == NumOquestpos + 2)
                    {
                        ili = 1;
                    }
                    if (t == tb)
                    {
                        break;
                    }
                }
                if (ili == 1)
                {
                    tb.Text = "<-questionnumber -type the question/result here - select if this is a question/result->";
                }
                else
                {
                    tb.Text = "type a possible answer here - select to what question/result it goes to->";
                }
                tb.Foreground = SystemColors.GradientActiveCaptionBrush;
            }
        }

        /// <summary>
        /// Loads a file in the layout written by taking and rebuilds the rows from it, so editing
        /// goes on in stage 1 as if the rows had been typed.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            file = "";
            OpenFileDialog open = new OpenFileDialog();
            open.DefaultExt = ".txt";
            Nullable<bool> result = open.ShowDialog();//this lets the user select the file to load
            // A cancelled dialog leaves file empty, and label is shown further down.
            if (result == true)
            {
                file = open.FileName;
            }
            StreamReader reader = null;
            try
            {

                if (file != "")
                {
                    reader = new StreamReader(file);
                    string text = "";
                    text = reader.ReadLine();
                    // If the first line is not the header, nothing more is read; qulist stays as
                    // it is and, when it is empty, label is shown.
                    if (text == "this is a list")
                    {
                        // The reads must follow the layout written by taking exactly. A parse
                        // failure throws and skips the rest; the catch below shows the label.
                        NumOquestpos = int.Parse(reader.ReadLine());
                        numOlines = int.Parse(reader.ReadLine());
                        for (int i = 0; i < numOlines; i++)
                        {
                            qulist.Add(new question());
                        }
                        foreach (question i in qulist)
                        {
                            i.go = new List<int>();
                            i.awnsers = new List<string>();
                        }
                        foreach (question i in qulist)
                        {
                            text = reader.ReadLine();
                            i.title = text;
                            i.questnum = int.Parse(reader.ReadLine());
                            i.isresoult = int.Parse(reader.ReadLine());
                            // Exactly NumOquestpos answers and targets are read for each question,
                            // and the marker lines are skipped by position, not searched for.
                            for (int ii = 0; ii < NumOquestpos; ii++)
                            {
                                text = reader.ReadLine();
                                i.awnsers.Add(text);
                            }
                            reader.ReadLine();
                            for (int ii = 0; ii < NumOquestpos; ii++)
                            {
                                i.go.Add(int.Parse(reader.ReadLine()));
                            }
                            reader.ReadLine();
                        }
                        reader.Close();
                    }
                    canthisgo = "yes";
                    if (qulist.Count != 0)//the file could be there but not be a list
                    {
                        if (canthisgo == "yes")
                        {
                            button.Visibility = Visibility.Hidden;
                            gright.Children.Add(howmany);
                            doyouwant.Visibility = Visibility.Hidden;
                            reset.Visibility = Visibility.Visible;
                            takeit.Visibility = Visibility.Visible;
                            comboBox.Visibility = Visibility.Hidden;
                            stage = 1;
                            but.Content = "more";
                            controllist.Add(howmany);
                            margin.Top = margin.Top + 10;
                            canthisgo = "no";
                            // linenumber is raised for each question before its number button is
                            // made, so the buttons read 1 up to the question count.
                            linenumber = 0;
                            foreach (question i in qulist)
                            {
                                if (i.title == "")
                                {
                                    textlist.Add(new TextBox { Text = "<-questionnumber -type the question/result here - select if this is a question/result->", Foreground = SystemColors.GradientActiveCaptionBrush, Margin = margin, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, Width = 510, Height = 22, IsEnabled = true, Visibility = Visibility.Visible });
                                }
                                else
                                {
                                    textlist.Add(new TextBox { Text = i.title, Margin = margin, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, Width = 510, Height = 22, IsEnabled = true, Visibility = Visibility.Visible });
                                }
                                linenumber++;
                                margin.Left = 0;
                                controllist.Add(new Button { Content = linenumber, Margin = margin, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top });
                                margin.Left = 550;
                                // The type combo's selection comes from isresoult; its items are
                                // added further down.
                                typelist.Add(new ComboBox { SelectedIndex = i.isresoult, Margin = margin, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, IsEnabled = true, Width = 40 });
                                margin.Left = 40;
                                margin.Top = margin.Top + 30;
                                foreach (string ii in i.awnsers)
                                {
                                    if (ii == "")
                                    {
                                        textlist.Add(new TextBox { Foreground = SystemColors.GradientActiveCaptionBrush, Margin = margin, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, Width = 510, Height = 22, IsEnabled = true, Visibility = Visibility.Visible, Text = "type a possible answer here - select to what question/result it goes to->" });
                                    }
                                    else
                                    {
                                        textlist.Add(new TextBox { Margin = margin, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, Width = 510, Height = 22, IsEnabled = true, Visibility = Visibility.Visible, Text = ii });
                                    }
                                    margin.Top = margin.Top + 25;
                                }
                                // Moves back up to the first answer of this question so each
                                // target combo sits beside its answer. With NumOquestpos 2 and the
                                // title at top T, answers sit at T+30 and T+55, Top goes back from
                                // T+80 to T+30 for the combos and ends at T+80, where but is
                                // placed.
                                margin.Top = margin.Top - i.awnsers.Count * 25;
                                margin.Left = 550;
                                foreach (int ii in i.go)
                                {
                                    // Stored targets count from 1 and combo indexes from 0.
                                    towitch.Add(new ComboBox { Margin = margin, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, IsEnabled = true, Width = 40, SelectedIndex = ii - 1 });
                                    margin.Top = margin.Top + 25;
                                }
                                margin.Left = 40;
                                but.Margin = margin;
                                margin.Left = 160;
                                howmany.Margin = margin;
                                margin.Left = 40;
                                // The next title goes 25 below but.
                                margin.Top = margin.Top + 25;

                            }
                            // Undoes the last step so margin.Top sits at but, as after a build in
                            // ButtonClick, and the next "more" click starts below it.
                            margin.Top = margin.Top - 25;
                            stage = 1;
                            foreach (ComboBox olio in towitch)
                            {
                                if (controllist.Contains(olio))
                                {

                                }
                                else
                                {
                                    // Each target combo gets the items 1 to the question count.
                                    for (int olios = 1; olios < linenumber + 1;)
                                    {
                                        olio.Items.Add((olios++));
                                    }
                                    controllist.Add(olio);
                                    gright.Children.Add(olio);
                                }
                            }
                            foreach (Control k in controllist)
                            {
                                if (gright.Children.Contains(k))
                                {

                                }
                                else
                                {
                                    gright.Children.Add(k);
                                }
                            }
                            // Loaded boxes hook both focus handlers, as the "more" path does.
                            foreach (TextBox i in textlist)
                            {
                                // The text boxes were not in controllist before, so the grid pass
                                // above skipped them and they are added here.
                                controllist.Add(i);
                                gright.Children.Add(i);
                                i.LostKeyboardFocus += Item_LostKeyboardFocus;
                                i.GotKeyboardFocus += Item_GotKeyboardFocus;
                            }
                            gright.Children.Remove(comboBox);
                            foreach (ComboBox i in typelist)
                            {
                                if (controllist.Contains(i))
                                {

                                }
                                else
                                {
                                    // Type combos get "quest" and "res" only now, after their
                                    // selection was set when they were created.
                                    i.Items.Add("quest");
                                    i.Items.Add("res");
                                    controllist.Add(i);
                                    gright.Children.Add(i);
                                }
                            }
                            label.Visibility = Visibility.Hidden;
                            // Makes linenumber one more than the last question number, as
                            // ButtonClick expects.
                            linenumber++;
                        }
                    }
                    else
                    {
                        // The file opened but held no list, or the header did not match.
                        label.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    label.Visibility = Visibility.Visible;
                }
            }
            catch
            {
                // A file that is not read to the end loads nothing, so the next load starts clean.
                qulist.Clear();
                label.Visibility = Visibility.Visible;
            }
            finally
            {
                // The file is let go on every path, also when it is not a list or not read to the end.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
    }
}
