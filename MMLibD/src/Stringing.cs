using System.Collections.Generic;

namespace MMLibD
{
    public static class Stringing
    {
        /// <summary>
        /// Cuts a line at its spaces into pieces of at most width characters; a word longer than
        /// width is cut at width. An empty line gives one empty piece.
        /// </summary>
        public static string[] StringSplitWrap(string line, int width)
        {
            List<string> pieces = new List<string>();
            string rest = line.TrimEnd();
            while (rest.Length > width)
            {
                int cut = rest.LastIndexOf(' ', width);
                if (cut <= 0)
                {
                    pieces.Add(rest.Substring(0, width));
                    rest = rest.Substring(width);
                }
                else
                {
                    pieces.Add(rest.Substring(0, cut).TrimEnd());
                    rest = rest.Substring(cut + 1);
                }
            }
            pieces.Add(rest);
            return pieces.ToArray();
        }
    }
}
