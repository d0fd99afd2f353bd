/*
 * Holds the fixed catalogue of content entries, each built from a display name, a GIF file name
 * and a number, with the numbers rising from 0 to 1500 across all seventeen entries. DataService
 * scans this list from front to back, and keeping the numbers ascending is what makes that scan
 * end on the highest qualifying entry.
 */
using BelnoVio.Domain.Model;
using System.Collections.Generic;

namespace BelnoVio.DataProviderService.Constants
{
    static class AppContentConstants
    {
        /// <summary>
        /// Static and mutable, so every reader in the process shares this one list instance.
        /// </summary>
        public static List<ContentDescriptor> Tags = new List<ContentDescriptor>()
        {
            new ContentDescriptor("Chaplin",  "charlie.gif", 0),
            new ContentDescriptor("Lebovsky", "lebovsky.gif", 10),
            new ContentDescriptor("Snoopy", "snoopy.gif", 25),
            new ContentDescriptor("Gangnam style", "gangnam.gif", 50),
            new ContentDescriptor("Snoop dogg", "snoopdog.gif",  80),
            new ContentDescriptor("Peter Griffin", "petergriffin.gif", 120),
            new ContentDescriptor("Carlton",  "carlton.gif", 160),
            new ContentDescriptor("Austin Powers", "austinpowers.gif", 200),
            new ContentDescriptor("Homer", "homer.gif",240),
            new ContentDescriptor("Gerbert", "gerbert.gif",280),
            new ContentDescriptor("Random guy", "strangeguy.gif", 350),
            new ContentDescriptor("Panda", "panda.gif", 450),
            new ContentDescriptor("Columbo", "columbo.gif", 600),
            new ContentDescriptor("John Annibal", "johnannibal.gif", 750),
            new ContentDescriptor("Leslie Nielsen", "leslienielsen.gif", 1000),
            new ContentDescriptor("Mr Bean", "mrbean.gif", 1200),
            new ContentDescriptor("Ace Ventura", "aceventura.gif",  1500)
        };
    }
}
