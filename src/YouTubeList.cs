/*
 * Holds the fixed catalogue behind the video list screen: unit titles and, for each unit, the web
 * addresses of its parts. YouTubeGoTo builds one header button per title and one "Part n" button
 * per address, and SetUnitID turns a button name "i_j" back into the two indices used to pick an
 * address for Application.OpenURL. Both fields are static and mutable, so every reader in the
 * running app shares them.
 */
using System.Collections.Generic;

//======================================LIST==================================================//
// list of unites and vedios
public static class iStaticYouTubeLinks{
    /// <summary>
    /// Ten titles; the array length is the unit count YouTubeGoTo loops over, and title i labels
    /// the header placed just above the parts of UnitsVediosLinks[i], so adding or reordering a
    /// title needs the matching inner list at the same index.
    /// </summary>
    public static string[] UnitsNames = new string[] { "Chapter 1: Computer Language",
        "Chapter 2: More on Windows 10",
        "Chapter 3: Enhancing a presentation",
        "Chapter 4: Office Mix",
        "Chapter 5: Microsoft Excel 2016",
        "Chapter 6: Formula and functions",
        "Chapter 7: Log on to Flash CS6",
        "Chapter 8: Working with flash cs6",
        "Chapter 9: Introduction to MS Small Basic",
        "Chapter 10:Control statement in small basic" };

    /// <summary>
    /// The outer index is the unit and the inner index j is shown as "Part j+1"; the outer list
    /// must have at least as many entries as UnitsNames, which holds for the ten here. The inner
    /// counts are 3, 3, 5, 3, 6, 5, 5, 5, 5 and 4, giving 44 part buttons, so with the default
    /// BouttomHight of 60 YouTubeGoTo sizes its content to (10 + 44) times 60 = 3240. Each string
    /// is opened as given, so any query parameters in an entry are passed along with it.
    /// </summary>
    public static List<List<string>> UnitsVediosLinks = new List<List<string>>()
        {
            new List<string>()
            {
                        "https://www.khanacademy.org/computing/computer-programming/programming/intro-to-programming/v/programming-intro",
                        "https://www.youtube.com/watch?v=XASY30EfGAc",
                        "https://www.youtube.com/watch?v=ifo76VyrBYo",
            },
             new List<string>()
            {
                        "https://www.youtube.com/watch?v=ZUttvpJMq8E",
                        "https://www.youtube.com/watch?v=NdQ_6IDWYN0",
                        "https://www.youtube.com/watch?v=o50_o9pcWzE",
            },
             new List<string>()
            {
                        "https://www.youtube.com/watch?v=igkj9iU_g0k",
                        "https://www.youtube.com/watch?v=YSl5TNBX4lA",
                        "https://www.youtube.com/watch?v=3uJd-_JpG1w",
                        "https://www.youtube.com/watch?v=3uJd-_JpG1w",
                        "https://www.youtube.com/watch?v=K_ovmy4OiQ0"

            },
             new List<string>()
            {
                        "https://www.youtube.com/watch?v=frvFtS6sm3k",
                        "https://www.youtube.com/watch?v=UaoEftR1D1w",
                        "https://www.youtube.com/watch?v=BU5DBjl_b4Q"

            },
             new List<string>()
            {
                        "https://www.youtube.com/watch?v=WFoIBsMJjwk",
                        "https://www.youtube.com/watch?v=xlwrRrVORKg",
                        "https://www.youtube.com/watch?v=-FO8JjgY7V8",
                        "https://www.youtube.com/watch?v=SQNdxILgyYQ",
                        "https://www.youtube.com/watch?v=64QjgjdKi8o",
                        "https://www.youtube.com/watch?v=-39fJPx0Wb0"
            },
             new List<string>()
            {
                        "https://www.youtube.com/watch?v=eJeaPR4EjKY",
                        "https://www.youtube.com/watch?v=DsZ7lsTaAYo",
                        "https://www.youtube.com/watch?v=iDg9s7BJ2m4",
                        "https://www.youtube.com/watch?v=-9d4m79twdA",
                        "https://www.youtube.com/watch?v=DdPL2MxbAQI"

            },
             new List<string>()
            {
                        "https://www.youtube.com/watch?v=_0QX7LYcvNU",
                        "https://www.youtube.com/watch?v=LCZtGDSafNE",
                        "https://www.youtube.com/watch?v=EvAHD0vtanA",
                        "https://www.youtube.com/watch?v=_0QX7LYcvNU&t=7s",
                        "https://www.youtube.com/watch?v=2Ra-Ua_UWLA"

            },
             new List<string>()
            {
                        "https://www.youtube.com/watch?v=_0QX7LYcvNU",
                        "https://www.youtube.com/watch?v=_0QX7LYcvNU&list=RDCMUCS502UKFfZclCe5M2uMQh-A&start_radio=1&rv=_0QX7LYcvNU&t=7",
                        "https://www.youtube.com/watch?v=qjUWQ8qWUQE",
                        "https://www.youtube.com/watch?v=lzahvKewR2k",
                        "https://www.youtube.com/watch?v=QmzFIn3VHD8"
            },
             new List<string>()
            {
                        "https://www.youtube.com/watch?v=_0QX7LYcvNU",
                        "https://www.youtube.com/watch?v=e_BaEPCa8OQ",
                        "https://www.youtube.com/watch?v=e_BaEPCa8OQ",
                        "https://www.youtube.com/watch?v=iWvIaOaT474",
                        "https://www.youtube.com/watch?v=bpm8e9wbumQ"

            },
             new List<string>()
            {
                        "https://www.youtube.com/watch?v=KwFaU_j_L4c",
                        "https://www.youtube.com/watch?v=0VxPsUkIaqQ&t=49s",
                        "https://www.youtube.com/watch?v=q80byQV_qww",
                        "https://www.youtube.com/watch?v=wBWijDoClZg"
            }



        };

}
