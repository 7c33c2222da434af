/*
 * Tests the XmlProperty store with NUnit. One test sets a string, an int and a bool in three
 * sections, saves them to a file, reloads it, and checks the stored values, the defaults for
 * absent parameters, and overwriting. The others check that saving an empty store does not throw,
 * and that reading a missing file throws while lookups still return defaults.
 */
using System;
using NUnit.Framework;

namespace XmlProperty.Test {

    [TestFixture]
    public class XmlPropertyTest {
        private XmlProperty property;

        [Test]
        public void Test() {
            property = new XmlProperty();
            property.SetString("test1", "string1", "string1");
            property.SetInt("test2", "int1", 2);
            property.SetBool("test3", "bool1", true);
            // Saving and then reading back means the Get checks below test what was written to the
            // file, not just the in-memory values.
            property.Write("TestProperty.xml");
            property.Read("TestProperty.xml");
            Assert.IsTrue(property.GetString("test1", "string1", "string2") == "string1");
            Assert.IsTrue(property.GetInt("test2", "int1", 1) == 2);
            Assert.IsTrue(property.GetBool("test3", "bool1", false));
            Assert.IsTrue(property.GetString("test1", "dummy", "dummy") == "dummy");
            Assert.IsTrue(property.GetInt("test2", "intDummy", 2) == 2);
            Assert.IsTrue(property.GetBool("test3", "boolDummy", true));
            // The same section and parameter name updates the existing element's text.
            property.SetString("test1", "string1", "string1updated");
            Assert.IsTrue(property.GetString("test1", "string1", "") == "string1updated");
            property.SetString("test1", "stringTwice", "twice");
            Assert.IsTrue(property.GetString("test1", "stringTwice", "") == "twice");
            // The second identical read shows that a Get leaves the stored value unchanged.
            Assert.IsTrue(property.GetString("test1", "stringTwice", "") == "twice");
        }

        [Test]
        public void TestEmptySave() {
            property = new XmlProperty();
            try {
                // Any exception here fails the test through the forced assertion.
                property.Write("TestPropertyEmpty.xml");
            }
            catch (Exception e) {
                Console.WriteLine(e.Message);
                Assert.IsTrue(false);
            }
        }

        [Test]
        public void TestFileNotFound() {
            property = new XmlProperty();
            bool flag = false;
            try {
                property.Read("XXXXX.xml");
            }
            catch (Exception e) {
                Console.WriteLine(e.Message);
                flag = true;
            }
            // The lookup must still fall back to its default after the failed Read.
            string ret = property.GetString("test1", "XXX", "string");
            Assert.IsTrue(ret == "string");
            Assert.IsTrue(flag);
        }

    }

}  // namespace XmlProperty.Test
