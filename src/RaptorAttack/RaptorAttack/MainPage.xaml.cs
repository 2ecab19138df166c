/*
 * Runs a small text adventure on one page, as a state machine held in a few fields: room, dead,
 * and the flags firsttime, hasKnife, hasSteak and placedSteak. refreshoptions only reads those
 * fields to set the story text and the labels of four buttons. Each button click handler changes
 * the fields for the current room and then calls refreshoptions again. The labels and the click
 * branches must stay in step, because a label describes what its handler does in that room. All
 * fields are written to the page's State dictionary when leaving the page and read back on return.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace PhoneApp2
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Constructor
        public MainPage()
        {
            InitializeComponent();
            // 0 is the living room, where every new game begins; OnNavigatedTo may replace this
            // with a saved value.
            room = 0;
        }

        /// <summary>
        /// Stores the whole game state so the page can resume where it left off; the keys must
        /// match the ones read in OnNavigatedTo.
        /// </summary>
        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            State["room"] = room;

            State["firsttime"] = firsttime;
            State["dead"] = dead;
            State["hasKnife"] = hasKnife;
            State["hasSteak"] = hasSteak;
            State["placedSteak"] = placedSteak;
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // Only "room" is checked, because OnNavigatedFrom always writes all six keys together.
            // Each cast unboxes the exact type that was stored: int for room and dead, bool for
            // the rest. On a first visit nothing is restored and the field initializers apply.
            if (State.ContainsKey("room"))
            {
                room = (int)State["room"];
                firsttime = (bool)State["firsttime"];
                dead = (int)State["dead"];
                hasKnife = (bool)State["hasKnife"];
                hasSteak = (bool)State["hasSteak"];
                placedSteak = (bool)State["placedSteak"];
            }
        }
        /// <summary>
        /// Makes the living room show the wake-up intro once; refreshoptions clears it, and the
        /// restart in button4_Click sets it again.
        /// </summary>
        bool firsttime = true;

        /// <summary>
        /// Draws the screen from the current field values once the page's controls are loaded.
        /// </summary>
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            refreshoptions();
        }
        /// <summary>
        /// Room codes: 0 living room, 1 bedroom, 2 bathroom, 3 balcony, 4 kitchen, 5 street.
        /// Besides updating the UI, it has two side effects: it clears firsttime after the intro
        /// and sets dead to 10 when the street is reached.
        /// </summary>
        void refreshoptions()
        {
            // dead 10 still goes through the room rendering, so the street ending stays on screen
            // after it is reached; 1 and 2 have fixed death screens, and any other value leaves
            // the UI unchanged.
            if (dead == 0 || dead == 10)
            {
                if (room == 0)
                {
                    if (firsttime)
                    {
                        textBlock1.Text = "Screams and terror wake you from your \n afternoon nap, you know the raptors \n have come! What to do?";
                        firsttime = false;
                    }
                    else
                        textBlock1.Text = "You are in the living room.";
                    //1 = upstairs, 2 = street, 
                    button1.Content = "go upstairs";
                    button2.Content = "head for the street";
                    button3.Content = "to the kitchen";
                    // Offered only while the steak is carried, matching the room == 0 && hasSteak
                    // branch of button4_Click.
                    if (!hasSteak)
                        button4.Content = "nothing";
                    else
                        button4.Content = "place steak";
                }
                else
                if (room == 1)
                {
                    textBlock1.Text = "You are in the bedroom.";
                    button1.Content = "go to bathroom";
                    button2.Content = "go to balcony";
                    button3.Content = "call for help";
                    button4.Content = "back downstairs";
                }
                else
                if (room == 2 && !hasKnife)
                {
                    textBlock1.Text = "You are in the bathroom where you \n keep your trusty knife.";
                    
                    button1.Content = "take knife";
                    button2.Content = "go to bedroom";
                    button3.Content = "nothing";
                    button4.Content = "nothing";
                }
                else
                if (room == 2 && hasKnife)
                {
                    textBlock1.Text = "You are in the bathroom where you \n keep your trusty knife.";
                    button1.Content = "nothing";
                    button2.Content = "go to bedroom";
                    button3.Content = "nothing";
                    button4.Content = "nothing";
                }
                else
                    if (room == 3)
                    {
                        textBlock1.Text = "You look out from your balcony\nyou see your car parked and a\nraptor down the road.";

                        button1.Content = "jump and run for the car";
                        button2.Content = "go to bedroom";
                        button3.Content = "nothing";
                        button4.Content = "nothing";
                    }
                    else
                        if (room == 4)
                        {
                            textBlock1.Text = "You are in your kitchen.";

                            // Once a steak is carried the grab option disappears; after the steak
                            // is placed, hasSteak is false again and it reappears.
                            if(!hasSteak)
                                button1.Content = "grab a steak from the fridge";
                            else
                                button1.Content = "nothing";
                            button2.Content = "go to living room";
                            button3.Content = "nothing";
                            button4.Content = "nothing";
                        }
                        else
                            if (room == 5)
                            {
                                // Branch order decides the ending: steak placed with the knife
                                // wins, steak alone dies, and no steak dies. For example, hasKnife
                                // true with placedSteak false falls through to the last branch.
                                if (placedSteak && hasKnife)
                                {
                                    textBlock1.Text = "You burst through the front door \n just as a raptor bursts through\n the window behind you\n and devours the steak! You slide into\n your car and ride majestically into the distance.";
                                    button1.Content = "you win";
                                    button2.Content = "you win";
                                    button3.Content = "you win";
                                    // Set during rendering, so buttons 1 to 3 (which require dead
                                    // == 0) stop responding and only button4's restart works.
                                    dead = 10;
                                    button4.Content = "play again?";
                                }else
                                    if (placedSteak)
                                    {
                                        textBlock1.Text = "You burst through the front door \n just as a raptor bursts through\n the window behind you\n and devours the steak! You sprint for\n your car but are blindsided by another raptor.";
                                        button1.Content = "dead";
                                        button2.Content = "dead";
                                        button3.Content = "dead";
                                        dead = 10;
                                        button4.Content = "play again?";
                                    }
                                    else
                                    {
                                        textBlock1.Text = "You burst through the front door \n just as a raptor bursts through\n the window behind you!\n It easily catches and noms you!";
                                        button1.Content = "dead";
                                        button2.Content = "dead";
                                        button3.Content = "dead";
                                        dead = 10;
                                        button4.Content = "play again?";
                                    }
                            }
            }
            else if (dead == 1)
            {
                textBlock1.Text = "The police assure you they will be \n there right away. What was your \n address again? Oh it's..... \n That's a Raptor in the bedroom! You're dead!";
                button1.Content = "dead";
                button2.Content = "dead";
                button3.Content = "dead";
                button4.Content = "play again?";
            }
            else
                if (dead == 2)
                {
                    textBlock1.Text = "You land your jump and hear a deafening\n *CRACK*! You try to sprint away\nbut running with a broken leg\n is just too slow...";
                    button1.Content = "dead";
                    button2.Content = "dead";
                    button3.Content = "dead";
                    button4.Content = "play again?";
                }
        }


        /// <summary>
        /// In room 0 it goes upstairs to 1, in room 1 it goes to the bathroom 2, in room 2 it takes
        /// the knife and stays, in room 3 the jump sets dead to 2, and in room 4 it takes the
        /// steak. Room 5 has no branch.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            if (dead == 0)
            {
                if (room == 0)
                {
                    room = 1;
                    refreshoptions();
                }
                else
                    if (room == 1)
                    {
                        room = 2;
                        refreshoptions();
                    }
                    else
                        if (room == 2)
                        {
                            hasKnife = true;
                            room = 2;
                            refreshoptions();
                        }
                        else
                            if (room == 3)
                            {
                                // Leads to the broken-leg screen, where only button4 acts.
                                dead = 2;
                                refreshoptions();
                            }
                            else
                                if (room == 4)
                                {
                                    hasSteak = true;
                                    refreshoptions();
                                }
            }
        }
        /// <summary>
        /// Current location; only the values 0 to 5 are ever assigned.
        /// </summary>
        int room;
        /// <summary>
        /// 0 means playing, 1 means killed after calling for help, 2 means killed by the jump, and
        /// 10 means the street ending was shown; any nonzero value stops buttons 1 to 3.
        /// </summary>
        int dead = 0;
        bool hasKnife = false;
        bool hasSteak = false;
        bool placedSteak = false;


        /// <summary>
        /// Moves 0 to 5 (street), 1 to 3 (balcony), 2 to 1, 3 to 1, and 4 to 0; the street at once
        /// ends the game through refreshoptions.
        /// </summary>
        private void button2_Click(object sender, RoutedEventArgs e)
        {
            if (dead == 0)
            {
                if (room == 0)
                {
                    room = 5;
                    refreshoptions();
                }
                else
                    if (room == 1)
                    {
                        room = 3;
                        refreshoptions();
                    }
                    else
                        if (room == 2)
                        {
                            room = 1;
                            refreshoptions();
                        }
                        else
                            if (room == 3)
                            {
                                room = 1;
                                refreshoptions();
                            }
                            else
                                if (room == 4)
                                {
                                    room = 0;
                                    refreshoptions();
                                }
            }
        }

        /// <summary>
        /// Only the living room (to the kitchen) and the bedroom (calling for help, which sets dead
        /// to 1) react; in other rooms the button is labelled "nothing" and is ignored.
        /// </summary>
        private void button3_Click(object sender, RoutedEventArgs e)
        {
            if (dead == 0)
            {
                if (room == 0)
                {
                    room = 4;
                    refreshoptions();
                }
                else
                    if (room == 1)
                    {
                        dead = 1;
                        refreshoptions();
                    }
            }
        }

        /// <summary>
        /// After any ending, every field goes back to the value a new page starts with, and the
        /// intro text is shown again.
        /// </summary>
        private void button4_Click(object sender, RoutedEventArgs e)
        {
            if (dead != 0)
            {
                dead = 0;
                room = 0;
                placedSteak = false;
                hasSteak = false;
                hasKnife = false;
                firsttime = true;
                refreshoptions();
            }
            else
                if (room == 0 && hasSteak)
                {
                    // Placing the steak uses it up, so it can be placed only once per carried
                    // steak. For example, grab, place and grab again leaves hasSteak true and
                    // placedSteak true.
                    placedSteak = true;
                    hasSteak = false;
                    room = 0;
                    refreshoptions();
                }
                else
                    if (room == 1)
                    {
                        room = 0;
                        refreshoptions();
                    }
        }
    }
}
