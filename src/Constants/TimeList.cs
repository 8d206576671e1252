/*
 * Builds a fresh list of fourteen entries, for the times and places of answered supplication, on
 * each call. They are Doaa models with only NO and Title set, so every other field keeps its
 * default.
 */
using System.Collections.Generic;

namespace Doaa.Constants
{
    /// <summary>
    /// Times and places where supplication is answered, shown by the fadl page.
    /// </summary>
    public class TimeList
    {
        public List<Doaa.Models.Doaa> GetTimeList()
        {
            // Each call allocates its own list, so changes a caller makes to it do not reach later
            // calls.
            return new List<Doaa.Models.Doaa>
           {
new Doaa.Models.Doaa
{
// NO runs from 1 to 14 in list order; ID is left at 0.
NO=1,
Title="ليلة القدر"
},
new Doaa.Models.Doaa
{
NO=2,
Title="جوف الليل الآخر"
},
new Doaa.Models.Doaa
{
NO=3,
Title="دبر الصلوات المكتوبة"
},
new Doaa.Models.Doaa
{
NO=4,
Title="بين الأذان والإقامة"
},
new Doaa.Models.Doaa
{
NO=5,
Title="عند النداء للصلاة"
},
new Doaa.Models.Doaa
{
NO=6,
Title="عند نزول المطر"
},
new Doaa.Models.Doaa
{
NO=7,
Title="في السجود"
},
new Doaa.Models.Doaa
{
NO=8,
Title="ساعة يوم الجمعة، وأرجاها آخر ساعة بعد العصر"
},
new Doaa.Models.Doaa
{
NO=9,
Title="عند شرب ماء زمزم"
},
new Doaa.Models.Doaa
{
NO=10,
Title="يوم عرفة"
},
new Doaa.Models.Doaa
{
NO=11,
Title="على الصفا والمروة"
},
new Doaa.Models.Doaa
{
NO=12,
Title="عند فطر الصائم"
},
new Doaa.Models.Doaa
{
NO=13,
Title="دعوة المسافر حتى يرجع"
},
new Doaa.Models.Doaa
{
NO=14,
Title="عند التقاء الصفوف في سبيل الله"
},
           };
        }
    }
}
