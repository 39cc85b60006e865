/*
 * Defines paired ascending and descending IComparer<DotNetApp> orderings, each keyed on one app
 * field, for sorting app lists by a chosen column. Every comparison uses string.CompareOrdinal, so
 * text orders by UTF-16 code unit: "Zoo" sorts before "apple" because 'Z' is 0x5A and 'a' is 0x61.
 * Each descending class swaps x and y rather than negating the result, so its AppID tie-break is
 * reversed too. The comparers come in three kinds: field only, field with an AppID tie-break when
 * the field compares equal, and field joined with AppID into one string.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using Newtonsoft.Json;
using Tizen;
using Tizen.Applications;
using Tizen.System;
using Tizen.TV.NUI;
using Tizen.TV.NUI.Components;
using Tizen.TV.NUI.GraphicsProcessingUnit;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.DownloadableApplications;

using Tizen.TV.System.Information;
using Tizen.TV.System.Manager;

using Tizen.TV.System;


namespace AppInfoViewer
{
    public class AppComparerAppIDAscending : IComparer<DotNetApp>
    {
        public int Compare(DotNetApp x, DotNetApp y)
        {
            // There is no tie-break, so two apps with the same AppID compare equal, and their
            // relative order after an unstable sort such as List.Sort is not fixed;
            // string.CompareOrdinal orders a null value before any non-null one.
            return string.CompareOrdinal(x.AppID, y.AppID);
        }
    }
    public class AppComparerAppIDDescending : IComparer<DotNetApp>
    {
        public int Compare(DotNetApp x, DotNetApp y)
        {
            // Swapping the arguments gives the exact reverse of the ascending order, with null
            // values now last.
            return string.CompareOrdinal(y.AppID, x.AppID);
        }
    }

    public class AppComparerTitleAscending : IComparer<DotNetApp>
    {
        public int Compare(DotNetApp x, DotNetApp y)
        {
            // Equal titles compare as 0; nothing breaks the tie.
            return string.CompareOrdinal(x.Title, y.Title);
        }
    }
    public class AppComparerTitleDescending : IComparer<DotNetApp>
    {
        public int Compare(DotNetApp x, DotNetApp y)
        {
            return string.CompareOrdinal(y.Title, x.Title);
        }
    }

    public class AppComparerRunTitleAscending : IComparer<DotNetApp>
    {
        public int Compare(DotNetApp x, DotNetApp y)
        {
            return string.CompareOrdinal(x.RunTitle, y.RunTitle);
        }
    }
    public class AppComparerRunTitleDescending : IComparer<DotNetApp>
    {
        public int Compare(DotNetApp x, DotNetApp y)
        {
            return string.CompareOrdinal(y.RunTitle, x.RunTitle);
        }
    }

    public class AppComparerAppVersionAscending : IComparer<DotNetApp>
    {
        public int Compare(DotNetApp x, DotNetApp y)
        {
            // Version strings compare as text, not as numbers: "10.0" sorts before "9.0" because
            // '1' precedes '9'.
            int i = string.CompareOrdinal(x.AppVersion, y.AppVersion);
            if(i == 0)
            {
                // AppID decides only when the versions are equal, so two apps at "1.0" order as
                // "a.app" before "b.app".
                i = string.CompareOrdinal(x.AppID, y.AppID);
            }

            return i;
        }
    }
    public class AppComparerAppVersionDescending : IComparer<DotNetApp>
    {
        public int Compare(DotNetApp x, DotNetApp y)
        {
            int i = string.CompareOrdinal(y.AppVersion, x.AppVersion);
            if(i == 0)
            {
                // The tie-break keeps the same reversed direction as the version comparison.
                i = string.CompareOrdinal(y.AppID, x.AppID);
            }

            return i;
        }
    }

    public class AppComparerInfoLinkVersionAscending : IComparer<DotNetApp>
    {
        public int Compare(DotNetApp x, DotNetApp y)
        {
            // Field and AppID are joined into one key, so equal fields fall through to AppID
            // order, and a null field joins as empty text. With no separator, a field that is a
            // prefix of the other field has its AppID compared against the remaining field
            // characters: "1" + "x" gives "1x" against "12" + "a" giving "12a", and 'x' (0x78) is
            // greater than '2' (0x32), so the first sorts last.
            return string.CompareOrdinal(x.InfoLinkVersion + x.AppID, y.InfoLinkVersion + y.AppID);
        }
    }
    public class AppComparerInfoLinkVersionDescending : IComparer<DotNetApp>
    {
        public int Compare(DotNetApp x, DotNetApp y)
        {
            return string.CompareOrdinal(y.InfoLinkVersion + y.AppID, x.InfoLinkVersion + x.AppID);
        }
    }

    public class AppComparerApiVersionAscending : IComparer<DotNetApp>
    {
        public int Compare(DotNetApp x, DotNetApp y)
        {
            int i = string.CompareOrdinal(x.ApiVersion, y.ApiVersion);
            if(i == 0)
            {
                i = string.CompareOrdinal(x.AppID, y.AppID);
            }

            return i;
        }
    }
    public class AppComparerApiVersionDescending : IComparer<DotNetApp>
    {
        public int Compare(DotNetApp x, DotNetApp y)
        {
            int i = string.CompareOrdinal(y.ApiVersion, x.ApiVersion);
            if(i == 0)
            {
                i = string.CompareOrdinal(y.AppID, x.AppID);
            }

            return i;
        }
    }

    public class AppComparerInstallStateAscending : IComparer<DotNetApp>
    {
        public int Compare(DotNetApp x, DotNetApp y)
        {
            // InstallState is compared through its ToString text, so the order follows the
            // spelling of the names rather than any numeric value behind them.
            int i = string.CompareOrdinal(x.InstallState.ToString(), y.InstallState.ToString());
            if (i == 0)
            {
                i = string.CompareOrdinal(x.AppID, y.AppID);
            }

            return i;
        }
    }
    public class AppComparerInstallStateDescending : IComparer<DotNetApp>
    {
        public int Compare(DotNetApp x, DotNetApp y)
        {
            int i = string.CompareOrdinal(y.InstallState.ToString(), x.InstallState.ToString());
            if (i == 0)
            {
                i = string.CompareOrdinal(y.AppID, x.AppID);
            }

            return i;
        }
    }

    public class AppComparerInstallAreaAscending : IComparer<DotNetApp>
    {
        public int Compare(DotNetApp x, DotNetApp y)
        {
            // Uses the same joined-key scheme as the InfoLinkVersion comparer.
            return string.CompareOrdinal(x.InstallArea + x.AppID, y.InstallArea + y.AppID);
        }
    }
    public class AppComparerInstallAreaDescending : IComparer<DotNetApp>
    {
        public int Compare(DotNetApp x, DotNetApp y)
        {
            return string.CompareOrdinal(y.InstallArea + y.AppID, x.InstallArea + x.AppID);
        }
    }

    public class AppComparerAppTypeAscending : IComparer<DotNetApp>
    {
        public int Compare(DotNetApp x, DotNetApp y)
        {
            int i = string.CompareOrdinal(x.AppType, y.AppType);
            if (i == 0)
            {
                i = string.CompareOrdinal(x.AppID, y.AppID);
            }

            return i;
        }
    }
    public class AppComparerAppTypeDescending : IComparer<DotNetApp>
    {
        public int Compare(DotNetApp x, DotNetApp y)
        {
            int i = string.CompareOrdinal(y.AppType, x.AppType);
            if (i == 0)
            {
                i = string.CompareOrdinal(y.AppID, x.AppID);
            }

            return i;
        }
    }

    public class AppComparerAOTTypeAscending : IComparer<DotNetApp>
    {
        public int Compare(DotNetApp x, DotNetApp y)
        {
            // AOTType's text form is joined with AppID, so apps group by type name and then order
            // by AppID inside a type.
            return string.CompareOrdinal(x.AOTType.ToString() + x.AppID, y.AOTType.ToString() + y.AppID);
        }
    }
    public class AppComparerAOTTypeDescending : IComparer<DotNetApp>
    {
        public int Compare(DotNetApp x, DotNetApp y)
        {
            return string.CompareOrdinal(y.AOTType.ToString() + y.AppID, x.AOTType.ToString() + x.AppID);
        }
    }

    public class AppComparerInfoAscending : IComparer<DotNetApp>
    {
        public int Compare(DotNetApp x, DotNetApp y)
        {
            // The Info column sorts on Description, and AppID breaks ties.
            int i = string.CompareOrdinal(x.Description, y.Description);
            if (i == 0)
            {
                i = string.CompareOrdinal(x.AppID, y.AppID);
            }

            return i;
        }
    }
    public class AppComparerInfoDescending : IComparer<DotNetApp>
    {
        public int Compare(DotNetApp x, DotNetApp y)
        {
            int i = string.CompareOrdinal(y.Description, x.Description);
            if (i == 0)
            {
                i = string.CompareOrdinal(y.AppID, x.AppID);
            }

            return i;
        }
    }
}
