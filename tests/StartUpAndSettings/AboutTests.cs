using Xunit;

namespace Tests.StartUpAndSettings
{
    /// <summary>
    /// The version check of About: what the update server answers against this version.
    /// </summary>
    public class AboutTests
    {
        [Theory]
        [InlineData("1.2.5.7", "1.2.5.6", true)]
        [InlineData("1.2.5.6\r\n", "1.2.5.6", false)]
        [InlineData("1.2.4.9", "1.2.5.6", false)]
        [InlineData("", "1.2.5.6", false)]
        [InlineData("a.b.c.d", "1.2.5.6", false)]
        public void NewerVersionIsFoundOnlyWhenHigher(string latest, string current, bool newer)
        {
            using (var form = new global::Ekonomi.About())
            {
                Assert.Equal(newer, form.NewerVersionExists(latest, current));
            }
        }
    }
}
