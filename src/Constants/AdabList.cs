/*
 * Builds a fresh list of fourteen supplication-etiquette entries on each call, as Doaa models that
 * set only NO and Title. ID, Description, Explanation, CatID and Isfav keep their default values.
 */
using System.Collections.Generic;

namespace Doaa.Constants
{
    /// <summary>
    /// Etiquette of supplication, shown by the adab page.
    /// </summary>
    public class AdabList
    {
        public List<Doaa.Models.Doaa> GetAdabList()
        {
            // A new list is made per call, so a caller can sort or filter it without changing what
            // later calls return.
            return new List<Doaa.Models.Doaa>
           {
new Doaa.Models.Doaa
{
// NO numbers the entries from 1 in list order. ID stays 0 because it is not set here.
NO=1,
Title="الإخلاص لله تعالى في الدعاء"
},
new Doaa.Models.Doaa
{
NO=2,
Title="البدء بحمد الله والثناء عليه ثم الصلاة على النبي ﷺ"
},
new Doaa.Models.Doaa
{
NO=3,
Title="الجزم في الدعاء واليقين بأن الله يجيب"
},
new Doaa.Models.Doaa
{
NO=4,
Title="الإلحاح في الدعاء وترك الاستعجال"
},
new Doaa.Models.Doaa
{
NO=5,
Title="حضور القلب والخشوع عند الدعاء"
},
new Doaa.Models.Doaa
{
NO=6,
Title="الدعاء في الرخاء كما في الشدة"
},
new Doaa.Models.Doaa
{
NO=7,
Title="خفض الصوت بين المخافتة والجهر"
},
new Doaa.Models.Doaa
{
NO=8,
Title="الاعتراف بالذنب والاستغفار منه"
},
new Doaa.Models.Doaa
{
NO=9,
Title="استقبال القبلة ورفع اليدين"
},
new Doaa.Models.Doaa
{
NO=10,
Title="الطهارة قبل الدعاء إن تيسرت"
},
new Doaa.Models.Doaa
{
NO=11,
Title="تكرار الدعاء ثلاثاً"
},
new Doaa.Models.Doaa
{
NO=12,
Title="التوسل إلى الله بأسمائه الحسنى وصفاته العلى"
},
new Doaa.Models.Doaa
{
NO=13,
Title="تحري الحلال في المطعم والمشرب"
},
new Doaa.Models.Doaa
{
NO=14,
Title="ألا يدعو بإثم ولا قطيعة رحم"
},
           };
        }
    }
}
