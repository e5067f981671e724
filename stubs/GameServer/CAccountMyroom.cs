// Stand-in for the game server's account store, my room's part: a new account's extra character
// cards, to level up (one a level short of its grade's top), sell and class up (two at the top), and
// two made jewels for the dice slots.
public partial class CAccount
{
    partial void seed_myroom()
    {
        add_character(1002);
        add_character(1003).grade = 2;
        add_character(1004).grade = 3;
        add_character(1002).exp = 300;
        add_character(1001).exp = 400;
        add_character(1001).exp = 400;
        add_jewel(801, 1);
        add_jewel(803, 1);
    }
}
