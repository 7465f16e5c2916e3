using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.IO;

namespace list_maker
{
    public partial class Window1 : Window
    {
        public Window1()
        {
            // The reset buttons and title label are field initialisers, so they exist before
            // InitializeComponent and can be wired here; the named XAML controls can only be wired
            // after it.
            hardreset.Click += Hardreset_Click;
            titlelabel.Margin = margin;
            InitializeComponent();
            button.Click += Button_Click;
            button1.Click += Button1_Click;
            reset.Click += Reset_Click;
            window1.Closing += Window1_Closing;
        }




        int numOquestionpos = 0;//number of questions
        int numOlines = 0;//number of lines
        string file = "";//file path
        string done_not = "not";//if file is done
        int number = 0;//used to count things generaly
        int number2 = 0;//used to count things generaly
        List<question> qulist = new List<question>();//list of questions
        Thickness secondthickness = new Thickness { Top = 1111, Left = 5 };//wher to place the gui pieces
        Thickness margin = new Thickness { Top = 10, Left = 5 };//where title goes
        Label titlelabel = new Label
        {
            VerticalAlignment = VerticalAlignment.Top,
            HorizontalAlignment = HorizontalAlignment.Left,
            Height = 25,
            Width = 720,
            HorizontalContentAlignment = HorizontalAlignment.Center
        };//title
        Button reset = new Button
        {
            VerticalAlignment = VerticalAlignment.Top,
            HorizontalAlignment = HorizontalAlignment.Left,
            Height = 20,
            Width = 720,
            Content = "back to start"
        };//back to start button
        Button hardreset = new Button
        {
            VerticalAlignment = VerticalAlignment.Top,
            HorizontalAlignment = HorizontalAlignment.Left,
            Height = 20,
            Width = 720,
            Content = "full reset"
        };//full reset button
        question currentq = new question();//used to hold the current question
        List<Button> controllist = new List<Button>();//list of option buttons
        List<Control> butlist = new List<Control>();
        private void Hardreset_Click(object sender, RoutedEventArgs e)//full reset
        {
            textBox1.Visibility = Visibility.Visible;
            grid.Children.Remove(reset);
            grid.Children.Remove(hardreset);
            foreach (Button but in controllist)//remove all options buttons
            {
                grid.Children.Remove(but);
            }
            // The buttons are removed from the grid before the list is cleared, since once cleared
            // they could no longer be found to remove.
            qulist.Clear();//clear out list of questions
            controllist.Clear();
            grid.Children.Remove(titlelabel);
            textBox1.Content = "";
            currentq = null;
            button.Visibility = Visibility.Visible;
            button1.Visibility = Visibility.Visible;
            textBox1.Visibility = Visibility.Visible;
            // margin.Top must return to 10 because opening a file adds to it for every new button;
            // without this, buttons from the next file would start below the old ones.
            margin.Top = 10;
            file = "";
            done_not = "not";//this lets button know to display of there is no path
        }

        private void Window1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Exiting the process here also ends it while this window is hidden behind the editor,
            // which would otherwise keep it running.
            Environment.Exit(0);//close the application
        }

        private void Reset_Click(object sender, RoutedEventArgs e)//reset to first question
        {
            // The first question is again the one numbered 1; if none exists currentq stays as it
            // was.
            foreach (question qu in qulist)//find the question with start
            {
                if (qu.questnum == 1)
                {
                    currentq = qu;
                    break;
                }
            }
            number = 0;
            number2 = 0;
            // Same labelling rule as on open: only non-empty answers count, and the n-th one
            // labels the n-th button.
            foreach (string awne in currentq.awnsers)//count number of options
            {
                if (awne != "")//is number is empty don't count
                {
                    number2 = 0;
                    number++;
                    foreach (Button but in controllist)//set the titles of the buttons
                    {
                        number2++;
                        if (number == number2)
                        {
                            but.Content = awne;
                            break;
                        }
                    }
                }
            }
            number2 = 0;
            foreach (Button but in controllist)
            {
                but.Visibility = Visibility.Hidden;
                number2++;
                if (number2 <= number)//only display buttons that it needs to
                {
                    but.Visibility = Visibility.Visible;
                }
            }
            titlelabel.Content = currentq.title;//set the title
            secondthickness.Top = 35;
            for (int i = 0; i < number; i++)//set the positions of the buttons
            {
                secondthickness.Top += 30;
            }
            reset.Margin = secondthickness;
            secondthickness.Top += 25;
            hardreset.Margin = secondthickness;
        }

        private void Item_Click(object sender, RoutedEventArgs e)//a button that presents options is presesd
        {
            Button button = (Button)sender;
            number = 1;
            // number becomes the 1-based position of the pressed button in controllist, which is
            // also the index into currentq.go of its target.
            foreach (Button but in controllist)//find out witch number button it is
            {
                if (button == but)
                {
                    break;
                }
                else
                {
                    number++;
                }
            }
            number2 = 0;
            int place = 0;
            // go holds question numbers, not list positions; number is reused here to carry the
            // target question number into the lookup below. Only non-empty answers have a button,
            // so the n-th button takes the target of the n-th non-empty answer.
            foreach (int g in currentq.go)
            {
                if (currentq.awnsers[place++] != "")
                {
                    number2++;
                }
                if (number2 == number)//set the question to the one the button is directed to
                {
                    number = g;
                    break;
                }
            }

            // If no question has the target number, currentq stays the same and the current
            // question is drawn again.
            foreach (question qu in qulist)//find the next question
            {
                if (qu.questnum == number)
                {
                    currentq = qu;
                    break;
                }
            }

            // Any nonzero isresoult marks a final result: only the title is shown and every option
            // button is hidden.
            if (currentq.isresoult == 0)//display this question
            {
                number = 0;
                number2 = 0;

                foreach (string awne in currentq.awnsers)//count number of options
                {
                    if (awne != "")
                    {
                        number++;
                        number2 = 0;
                        foreach (Button but in controllist)//set the titles of the buttons
                        {
                            number2++;
                            if (number == number2)
                            {
                                but.Content = awne;
                            }
                        }
                    }
                }

                secondthickness.Top = 35;
                for (int i = 0; i < number; i++)//set the positions of the buttons
                {
                    secondthickness.Top += 30;
                }
                reset.Margin = secondthickness;
                secondthickness.Top += 25;
                hardreset.Margin = secondthickness;
                titlelabel.Content = currentq.title;

                number2 = 0;
                foreach (Button but in controllist)
                {
                    number2++;
                    if (number >= number2)
                    {
                        but.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        but.Visibility = Visibility.Hidden;
                    }
                }
            }
            else
            {//display the end result
                foreach (Button but in controllist)
                {
                    but.Visibility = Visibility.Hidden;
                }
                titlelabel.Content = currentq.title;
                // With no options visible, reset sits right under the title at 35 and full reset
                // at 60.
                secondthickness.Top = 35;
                reset.Margin = secondthickness;
                secondthickness.Top += 25;
                hardreset.Margin = secondthickness;

            }
            return;
        }

        private void Button1_Click(object sender, RoutedEventArgs e)//open editer
        {
            // This window is hidden rather than closed, because closing it would trigger the
            // Closing handler and end the process.
            this.Hide();
            MainWindow mainWindow = new MainWindow();
            mainWindow.ShowDialog();
        }

        private void Button_Click(object sender, RoutedEventArgs e)//open this list
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();//creat open file window

            // Set default file extension
            dlg.DefaultExt = ".txt";

            // Display OpenFileDialog by calling ShowDialog method 
            Nullable<bool> result = dlg.ShowDialog();
            // Get the selected file name and display in a TextBox 
            if (result == true)
            {
                // Open document 
                string filename = dlg.FileName;
                textBox1.Content = filename;
                file = filename;

                StreamReader reader = null;
                try
                {
                    if (file != "")//open and read file
                    {
                        // The file layout is fixed and read strictly in order: a "this is a list"
                        // header line, then the option count per question, then the question
                        // count, then for each question a title, its number, a result flag, one
                        // line per option, one skipped separator line, one target number per
                        // option, and one more skipped separator line. Any missing or non-numeric
                        // line throws and lands in the catch below.
                        reader = new StreamReader(file);//open the file
                        string line = "";
                        line = reader.ReadLine();//read the first line, this file only (no empty space)
                        if (line == "this is a list")
                        {

                            numOquestionpos = int.Parse(reader.ReadLine());
                            numOlines = int.Parse(reader.ReadLine());
                            for (int i = 0; i < numOlines; i++)
                            {
                                qulist.Add(new question());
                            }
                            foreach (question qu in qulist)
                            {
                                qu.go = new List<int>();
                                qu.awnsers = new List<string>();
                            }//done setting up list

                            foreach(question qu in qulist)
                            {
                                line = reader.ReadLine();
                                qu.title = line;
                                qu.questnum = int.Parse(reader.ReadLine());
                                qu.isresoult = int.Parse(reader.ReadLine());
                                for (int i = 0; i < numOquestionpos; i++)
                                {
                                    line = reader.ReadLine();
                                    qu.awnsers.Add(line);
                                }
                                line = reader.ReadLine();
                                for (int i = 0; i < numOquestionpos; i++)
                                {
                                    qu.go.Add(int.Parse(reader.ReadLine()));
                                }
                                line = reader.ReadLine();
                                // done_not only becomes "done" once at least one question block is
                                // read; a header claiming zero questions leaves it "not", so no
                                // buttons are built. If a later block throws, the catch sets it
                                // back to "not" and drops the partly read list.
                                done_not = "done";
                            }
                            // The walk starts at the question numbered 1, so a list without one
                            // is not understood.
                            if (done_not == "done" && !qulist.Exists(qu => qu.questnum == 1))
                            {
                                throw new FormatException();
                            }
                            
                            reader.Close();//close file
                        }
                    }
                }
                catch { textBox1.Content = "sorry but i dont understand this file"; done_not = "not"; qulist.Clear(); }
                finally { if (reader != null) reader.Close(); }//the file is let go even when it could not be read

                if (done_not == "done")//if file has been opend and read
                {
                    textBox1.Visibility = Visibility.Hidden;
                    grid.Children.Add(titlelabel);
                    for (int i = 0; i < numOquestionpos; i++)//create buttons
                    {
                        // Each option button sits 30 below the previous one, starting from the
                        // title at Top 10, so with 3 options they land at 40, 70 and 100. margin
                        // is a struct, so each button keeps its own copy.
                        margin.Top += 30;
                        controllist.Add(new Button
                        {
                            VerticalAlignment = VerticalAlignment.Top,
                            HorizontalAlignment = HorizontalAlignment.Left,
                            Height = 25,
                            Width = 720,
                            Margin = margin
                        });
                    }
                    margin.Top += 30;
                    reset.Margin = margin;
                    margin.Top += 25;
                    hardreset.Margin = margin;
                    foreach (Button but in controllist)//add to canvas and set actions
                    {
                        // The Contains check stops a button from being added twice, and Item_Click
                        // is only wired when the button is added, so each button gets a single
                        // handler.
                        if (!grid.Children.Contains(but))
                        {
                            grid.Children.Add(but);
                            but.Click += Item_Click;
                        }
                    }
                    // The start is always the question whose number is 1; a list without one was
                    // refused above.
                    foreach (question qu in qulist)//find currnt question
                    {
                        if (qu.questnum == 1)
                        {
                            currentq = qu;
                            break;
                        }
                    }
                    number = 0;
                    // Empty option lines are skipped but still advance nothing, so the n-th
                    // non-empty answer labels the n-th button; Item_Click maps it back to that
                    // answer's target.
                    foreach (string awne in currentq.awnsers)//set title of each button
                    {
                        if (awne == "")
                        {

                        }
                        else
                        {
                            number++;
                            number2 = 0;
                            foreach (Button but in controllist)
                            {
                                number2++;
                                if (number == number2)
                                {
                                    but.Content = awne;
                                }
                            }
                        }
                    }
                    number2 = 0;
                    foreach (Button but in controllist)//only show buttons that need to be
                    {
                        number2++;
                        if (number2 <= number)
                        {
                            but.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            but.Visibility = Visibility.Hidden;
                        }
                    }
                    titlelabel.Content = currentq.title;
                    button.Visibility = Visibility.Hidden;
                    // Setting done_not back to "not" means a later failed open will not rebuild
                    // the buttons.
                    done_not = "not";
                    grid.Children.Add(reset);
                    grid.Children.Add(hardreset);
                    // The layout is recomputed from the shown option count: with 2 visible options
                    // reset sits at 35+60=95 and full reset at 120, so the two buttons follow the
                    // last visible option rather than all created ones.
                    secondthickness.Top = 35;
                    for (int i = 0; i < number; i++)
                    {
                        secondthickness.Top += 30;
                    }
                    reset.Margin = secondthickness;
                    secondthickness.Top += 25;
                    hardreset.Margin = secondthickness;
                }
            }
            return;
        }
        public class question
        {
            public string title { get; set; }
            public List<string> awnsers { get; set; }
            public List<int> go { get; set; }
            public int isresoult { get; set; }
            public int questnum { get; set; }
            /// <summary>
            /// Not read or written anywhere in this window.
            /// </summary>
            public string iscalledtoy_n { get; set; }
        }
    }
}
