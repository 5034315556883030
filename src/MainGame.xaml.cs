/*
 * Runs a 30-second tapping round on a grid of twelve cells, each showing either a happy or a sad
 * face. Tapping a happy face raises the score, kept in tap and txtHappiness, and tapping a sad
 * face lowers it, with smaller steps as the score climbs. move.TranslateY and the background image
 * both follow the score. Two storyboards chain without end, each flipping one random cell in its
 * half of the grid and then picking another. A one-second timer counts down; at zero it shows the
 * result, stores a new high score in isolated storage and waits for btnPlay to restart.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.IO;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Controls;
using System.Windows.Media.Imaging;
using System.Resources;
using System.Windows.Resources;
using System.Windows.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;



namespace HappyTap
{
    public partial class MainGame : UserControl
    {
        /// <summary>
        /// Index k maps to grid row k / 3 + 1 and column k % 3 + 1. smileyHappy[k] and smileySad[k]
        /// share that cell, and after smileyVisibility runs exactly one of the two is visible.
        /// </summary>
        private Image[] smileyHappy = new Image[12];
        private Image[] smileySad = new Image[12];
        private Random random = new Random();
        /// <summary>
        /// img1 and img2 are the cells currently being flipped by Flip1 and Flip2; tap is the
        /// score.
        /// </summary>
        private int img1, img2, tap = 0;
        /// <summary>
        /// One shared bitmap: checkTaps changes its UriSource and points the matching brush at it,
        /// so all four brushes end up showing the same image.
        /// </summary>
        BitmapImage bi = new BitmapImage();
        ImageBrush ib1 = new ImageBrush();
        ImageBrush ib2 = new ImageBrush();
        ImageBrush ib3 = new ImageBrush();
        ImageBrush ib4 = new ImageBrush();
        DispatcherTimer timer = new DispatcherTimer();
        /// <summary>
        /// Seconds left in the round; eachTick ends the round when it reaches 0.
        /// </summary>
        int countdown = 30;
        public MainGame()
        {
            InitializeComponent();
            
            // Start Animation
            FadeIn.Begin();
            Flip1.Completed += new EventHandler(Flip1_Completed);
            Flip2.Completed += new EventHandler(Flip2_Completed);
            // Both arrays must be filled before smileyVisibility and the flip methods index into
            // them.
            createHappy();
            createSad();
            smileyVisibility();
            // Starts the two endless flip chains, one in each half of the grid.
            flipTopRows();
            flipMiddleRows();
            // ReadHighscore creates the file holding 0 on first run, so this text always parses as
            // an int.
            txtHighScore.Text = ReadHighscore().ToString();

            // With 1000 ms ticks and countdown starting at 30, the round ends on the 30th tick.
            timer.Interval = new TimeSpan(0, 0, 0, 0, 1000);
            timer.Tick += new EventHandler(eachTick);
            timer.Start();
            // Sets the starting background for tap = 0.
            checkTaps();
            move.TranslateY = 0;
            
            // Any sound that fails to load stays null, so each Play call below is wrapped to catch
            // that case.
            App.LoadSound("Sounds/happy.wav", out happySound);
            App.LoadSound("Sounds/sad.wav", out sadSound);
            App.LoadSound("Sounds/click.wav", out clickSound);
            App.LoadSound("Sounds/win.wav", out winSound);
            App.LoadSound("Sounds/lose.wav", out loseSound);
            // Starts the periodic FrameworkDispatcher.Update calls that XNA sound playback relies
            // on.
            App.Disp();

        }
        SoundEffect happySound;
        SoundEffect sadSound;
        SoundEffect clickSound;
        SoundEffect winSound;
        SoundEffect loseSound;
        
        /// <summary>
        /// Runs once per second and ends the round at zero. The score text is parsed and compared
        /// with the displayed high score: 450 against 0 gives the "got" message, 450 against 300
        /// gives the "beat" message, and an equal or lower score counts as a loss.
        /// </summary>
        public void eachTick(object o, EventArgs sender)
        {
            countdown--;
            txtCountdown.Text= countdown.ToString();
            if (countdown == 0)
            {
                timer.Stop();
                if (int.Parse(txtHappiness.Text) > int.Parse(txtHighScore.Text))
                {
                    if (int.Parse(txtHighScore.Text)==0)
                    txtResult.Text = "congratulations!\n you got the high score. \n\n your score is: " + txtHappiness.Text;
                    else
                        txtResult.Text = "congratulations!\n you beat the high score. \n\n your score is: " + txtHappiness.Text;


                    // Overwrites highscore.txt right away; txtHighScore itself is only updated
                    // when btnPlay_Click starts the next round.
                    SaveHighscore(int.Parse(txtHappiness.Text));
                    try
                    {
                        winSound.Play();
                    }
                    catch (NullReferenceException Ex)
                    {
                        MessageBox.Show("Can't play, winSound is null.");
                    }
                }
                else
                {
                    txtResult.Text = "you lose! \n\n your score is: " + txtHappiness.Text;
                    try
                    {
                        loseSound.Play();
                    }
                    catch (NullReferenceException Ex)
                    {
                        MessageBox.Show("Can't play, loseSound is null.");
                    }
                }
                    // Shows the cover in both outcomes; btnPlay_Click collapses it again.
                    canvasCover.Visibility = Visibility.Visible;
            }


        }

        /// <summary>
        /// Gives each cell a face with equal odds: random.Next(0, 2) returns 0 or 1, and 1 means
        /// happy.
        /// </summary>
        private void smileyVisibility()
        {
            for (int i=0; i<12; i++)
            {
                if (random.Next(0, 2) == 1)
                {
                    smileyHappy[i].Visibility = Visibility.Visible;
                    smileySad[i].Visibility = Visibility.Collapsed;
                }
                else
                {
                    smileySad[i].Visibility = Visibility.Visible;
                    smileyHappy[i].Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Builds twelve 100×100 happy images row by row in grid rows 1–4 and columns 1–3, so
        /// counter 4 lands at row 2, column 2. Each image gets its own PlaneProjection starting at
        /// RotationY 0 and a tap handler.
        /// </summary>
        private void createHappy()
        {
                        int counter = 0;
                        for (int i = 1; i <= 4; i++)
                {
                    for (int j = 1; j <= 3; j++)
                    {
                        smileyHappy[counter] = new Image();
                        BitmapImage bi1 = new BitmapImage();
                     
                        bi1.UriSource = new Uri("/HappyTap;component/Images/happy.png", UriKind.Relative);
                        smileyHappy[counter].Source = bi1;
                        smileyHappy[counter].Margin = new Thickness(10);
                        smileyHappy[counter].Stretch = System.Windows.Media.Stretch.Uniform;
                        smileyHappy[counter].Height = 100;
                        smileyHappy[counter].Width = 100;
                        // flipTopRows and flipMiddleRows set these names as Storyboard.TargetName,
                        // so each name must be unique and end in its array index.
                        smileyHappy[counter].Name = "smileyHappy" + counter.ToString();
                        smileyHappy[counter].Projection = new PlaneProjection() { RotationY = 0 };
                        smileyHappy[counter].MouseLeftButtonUp += new MouseButtonEventHandler(happyTap);
                        MainGrid.Children.Add(smileyHappy[counter]);
                        // Rows and columns are numbered from 1, not 0.
                        smileyHappy[counter].SetValue(Grid.RowProperty, i);
                        smileyHappy[counter].SetValue(Grid.ColumnProperty, j);
                        smileyHappy[counter].Visibility = Visibility.Visible;
                        counter++;
                    }
                }

                
            }


                /// <summary>
                /// Mirrors createHappy with the sad image and the sadTap handler, placing
                /// smileySad[k] in the same cell as smileyHappy[k]. Both faces start visible until
                /// smileyVisibility collapses one.
                /// </summary>
                private void createSad()
                {
                    int counter = 0;
                    for (int i = 1; i <= 4; i++)
                    {
                        for (int j = 1; j <= 3; j++)
                        {
                            smileySad[counter] = new Image();
                            BitmapImage bi2 = new BitmapImage();
                            bi2.UriSource = new Uri("/HappyTap;component/Images/sad.png", UriKind.Relative);
                            smileySad[counter].Source = bi2;
                            smileySad[counter].Margin = new Thickness(10);
                            smileySad[counter].Stretch = System.Windows.Media.Stretch.Uniform;
                            smileySad[counter].Height = 100;
                            smileySad[counter].Width = 100;
                            smileySad[counter].Name = "smileySad" + counter.ToString();
                            smileySad[counter].Projection = new PlaneProjection() { RotationY = 0 };
                            smileySad[counter].MouseLeftButtonUp += new MouseButtonEventHandler(sadTap);
                            MainGrid.Children.Add(smileySad[counter]);
                            smileySad[counter].SetValue(Grid.RowProperty, i);
                            smileySad[counter].SetValue(Grid.ColumnProperty, j);
                            smileySad[counter].Visibility = Visibility.Visible;
                            counter++;
                        }
                    }

                }

                /// <summary>
                /// Adds fewer points the higher the score: 30 up to 1000, 20 above 1000, 10 above
                /// 2000 and 5 above 3000. The band is chosen from the score before the tap, so 1000
                /// becomes 1030. TranslateY drops by 0.8 of the points each time, which keeps it at
                /// -0.8 × tap; for example, tap 990 gains 30 to reach 1020, and TranslateY goes
                /// from -792 to -816.
                /// </summary>
                private void happyTap(object sender, EventArgs e)
                {
                    if (tap > 3000)
                    {
                        tap += 5;
                        move.TranslateY = move.TranslateY - 4;
                    }
                        else if (tap > 2000)
                        {
                            tap += 10;
                        move.TranslateY = move.TranslateY - 8;
                    }
                    else if (tap > 1000)
                    {
                        tap += 20;
                        move.TranslateY = move.TranslateY - 16;
                    }
                    else
                    {
                        tap += 30;
                        move.TranslateY = move.TranslateY - 24;
                    }
                    txtHappiness.Text = tap.ToString();
                    // Swaps the background if the new score has crossed a band.
                    checkTaps();
                    try
                    {
                        happySound.Play();
                    }
                    catch (NullReferenceException Ex)
                    {
                        MessageBox.Show("Can't play, happySound is null.");
                    }
                }

                /// <summary>
                /// Subtracts using the same bands as happyTap, chosen from the score before the
                /// tap, and moves TranslateY down by the matching 0.8 share. For example, tap 1010
                /// loses 20 to reach 990. When tap is 0 or below, neither value changes, but the
                /// sound still plays.
                /// </summary>
                private void sadTap(object sender, EventArgs e)
                {
                    if (tap > 3000)
                    {
                        tap -= 5;
                        move.TranslateY = move.TranslateY + 4;
                    }
                    else if (tap > 2000)
                    {
                        tap -= 10;
                        move.TranslateY = move.TranslateY + 8;
                    }
                    else if (tap > 1000)
                    {
                        tap -= 20;
                        move.TranslateY = move.TranslateY + 16;
                    }
                    else if (tap> 0)
                    {
                        tap -= 30;
                        move.TranslateY = move.TranslateY + 24;
                    }
                    txtHappiness.Text = tap.ToString();
                    checkTaps();
                    try
                    {
                        sadSound.Play();
                    }
                    catch (NullReferenceException Ex)
                    {
                        MessageBox.Show("Can't play, sadSound is null.");
                    }
                }

                /// <summary>
                /// Picks one of four backgrounds by score band: above 3000, above 2000, above 1000,
                /// or 0 and up. A negative tap matches no branch and leaves the background as it
                /// was.
                /// </summary>
                private void checkTaps()
                {
                    if (tap > 3000)
                    {
                        bi.UriSource = new Uri("/HappyTap;component/Images/HappyTapBG4.png", UriKind.Relative);
                        ib4.ImageSource = bi;
                        MainScreen.Background = ib4;
                    }
                    else if (tap > 2000)
                    {
                        bi.UriSource = new Uri("/HappyTap;component/Images/HappyTapBG3.png", UriKind.Relative);
                        ib3.ImageSource = bi;
                        MainScreen.Background = ib3;
                    }
                    else if (tap > 1000)
                    {
                        bi.UriSource = new Uri("/HappyTap;component/Images/HappyTapBG2.png", UriKind.Relative);
                        ib2.ImageSource = bi;
                        MainScreen.Background = ib2;
                    }
                    else if (tap >= 0)
                    {
                        bi.UriSource = new Uri("/HappyTap;component/Images/HappyTapBG1.png", UriKind.Relative);
                        ib1.ImageSource = bi;
                        MainScreen.Background = ib1;
                    }
                    

                }



                /// <summary>
                /// Runs when Flip1 finishes on cell img1. It swaps which face that cell shows and
                /// stops the storyboard so its target can be changed. flipTopRows then picks a new
                /// cell and starts the storyboard again, so flipping never ends.
                /// </summary>
                private void Flip1_Completed(object sender, EventArgs e)
                {
                    if (smileyHappy[img1].Visibility == Visibility.Visible)
                    {
                        smileyHappy[img1].Visibility = Visibility.Collapsed;
                        smileySad[img1].Visibility = Visibility.Visible;
                    }
                    else if (smileySad[img1].Visibility == Visibility.Visible)
                    {
                        smileySad[img1].Visibility = Visibility.Collapsed;
                        smileyHappy[img1].Visibility = Visibility.Visible;
                    }

                    Flip1.Stop();
                    flipTopRows();
                }

                /// <summary>
                /// Same chain as Flip1_Completed, for cell img2 in the lower half of the grid.
                /// </summary>
                private void Flip2_Completed(object sender, EventArgs e)
                {

                    if (smileyHappy[img2].Visibility == Visibility.Visible)
                    {
                        smileyHappy[img2].Visibility = Visibility.Collapsed;
                        smileySad[img2].Visibility = Visibility.Visible;
                    }
                    else if (smileySad[img2].Visibility == Visibility.Visible)
                    {
                        smileySad[img2].Visibility = Visibility.Collapsed;
                        smileyHappy[img2].Visibility = Visibility.Visible;
                    }
                    Flip2.Stop();
                    flipMiddleRows();
                }

                private void flipTopRows()
                {
                    // random.Next(0, 6) yields indices 0–5, which are grid rows 1 and 2.
                    img1 = random.Next(0, 6);// flips the columns in the 1st and 2nd row
                    if (smileyHappy[img1].Visibility == Visibility.Visible)
                    {
                        // The storyboard's first child is aimed at whichever face of the cell is
                        // currently visible.
                        Flip1.Children[0].SetValue(Storyboard.TargetNameProperty, smileyHappy[img1].Name);
                    }
                    else
                    {
                        Flip1.Children[0].SetValue(Storyboard.TargetNameProperty, smileySad[img1].Name);
                    }

                    Flip1.Begin();
                }
                private void flipMiddleRows()
                {
                    // random.Next(6, 12) yields indices 6–11, which are grid rows 3 and 4, so
                    // Flip1 and Flip2 never target the same cell.
                    img2 = random.Next(6, 12); //flips the columns in the 3rd and 4th row
                    if (smileyHappy[img2].Visibility == Visibility.Visible)
                    {
                        Flip2.Children[0].SetValue(Storyboard.TargetNameProperty, smileyHappy[img2].Name);
                    }
                    else
                    {
                        Flip2.Children[0].SetValue(Storyboard.TargetNameProperty, smileySad[img2].Name);
                    }
                    Flip2.Begin();
                }

                private void SaveHighscore(int value)
                {
                    // Create new file
                    IsolatedStorageFile isf = IsolatedStorageFile.GetUserStoreForApplication();
                    // FileMode.Create truncates any existing highscore.txt, so the file holds a
                    // single line with the latest saved score.
                    IsolatedStorageFileStream isfs = new IsolatedStorageFileStream("highscore.txt", FileMode.Create, isf);

                    // Create TextWriter
                    StreamWriter sw = new StreamWriter(isfs);

                    // Write data to file
                    sw.WriteLine(value.ToString());

                    // Flush buffer and close file
                    sw.Flush();
                    sw.Close();
                }

                /// <summary>
                /// Returns the first line of highscore.txt parsed as an int. On first run it
                /// creates the file holding "0" and returns 0. A first line that is not a number
                /// makes Int32.Parse throw.
                /// </summary>
                private int ReadHighscore()
                {
                    string value;
                    // Read existing file
                    IsolatedStorageFile isf = IsolatedStorageFile.GetUserStoreForApplication();
                    IsolatedStorageFileStream isfs;
                    if (isf.FileExists("highscore.txt"))
                    {
                        isfs = new IsolatedStorageFileStream("highscore.txt", FileMode.OpenOrCreate, isf);

                        // Create TextReader
                        StreamReader stmrdr = new StreamReader(isfs);

                        // Read data from file
                        value = stmrdr.ReadLine();

                        // Close file
                        stmrdr.Close();
                    }
                    else
                    {
                        //create new one, add "0"

                        isfs = new IsolatedStorageFileStream("highscore.txt", FileMode.CreateNew, isf);
                        StreamWriter sw = new StreamWriter(isfs);
                        sw.WriteLine("0");
                        sw.Flush();
                        sw.Close();
                        value = "0";

                    }

                    return Int32.Parse(value);
                }

                /// <summary>
                /// Starts a new round. It carries a beaten score into the displayed high score,
                /// hides the cover and zeroes the score. It resets countdown and TranslateY
                /// together, which restores the -0.8 × tap relation, and restarts the one-second
                /// timer.
                /// </summary>
                private void btnPlay_Click(object sender, RoutedEventArgs e)
                {
                    if (int.Parse(txtHappiness.Text) > int.Parse(txtHighScore.Text))
                        txtHighScore.Text = txtHappiness.Text;
                    canvasCover.Visibility = Visibility.Collapsed;
                    txtHappiness.Text = "0";
                    tap = 0;
                    countdown = 30;
                    timer.Start();
                    checkTaps();
                    move.TranslateY = 0;
                    try
                    {
                        clickSound.Play();
                    }
                    catch (NullReferenceException Ex)
                    {
                        MessageBox.Show("Can't play, clickSound is null.");
                    }
                }



            }
}
