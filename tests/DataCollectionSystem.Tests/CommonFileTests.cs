/*
 * Tests CommonFile's folder helpers against real folders under the working directory. The first
 * test covers recipe and extension listings in a model folder under mtp. The second creates,
 * copies and force-deletes nested folders given as backslash paths. Each test deletes its folder
 * first, so leftovers from an earlier run cannot change the results.
 */
using System.IO;
using System.Linq;
using CommonLib.IO;
using Xunit;

namespace DataCollectionSystem.Tests
{
    public class CommonFileTests
    {
        [Fact]
        public void FileListsAndRecipeLookupsFindTheirFiles()
        {
            string model = Path.GetFullPath("mtp/CommonFileTest");
            if (Directory.Exists(model)) Directory.Delete(model, true);
            Directory.CreateDirectory(model);
            foreach (string name in new[] { "a.Recipe", "b.XMLRecipe", "c.txt", "D.WAV" })
                File.WriteAllText(Path.Combine(model, name), name);

            // Only the .Recipe file is listed, by name without extension; the .XMLRecipe file is
            // not.
            Assert.Equal(new[] { "a" }, CommonFile.LoadRecipeFromModelPath("CommonFileTest"));
            // XML recipes come back as full paths.
            Assert.Equal(new[] { Path.Combine(model, "b.XMLRecipe") }, CommonFile.LoadXMLRecipeWithFullPathFromModelPath("CommonFileTest"));
            // A missing model folder gives an empty list rather than an exception.
            Assert.Empty(CommonFile.LoadRecipeFromModelPath("NoSuchModel"));
            Assert.Equal(new[] { "c.txt" }, CommonFile.GetAllFilesInDirectory(@".\mtp\CommonFileTest", "*.txt").Select(f => f.Name));
            // Extensions match regardless of case both ways: .wav finds D.WAV and .TXT finds
            // c.txt.
            Assert.Equal(new[] { "c.txt", "D.WAV" }, CommonFile.GetAllFilesInDirectory(@"mtp\CommonFileTest", new[] { ".wav", ".TXT" }).Select(f => f.Name).OrderBy(n => n));
        }

        [Fact]
        public void BackslashFoldersAreCreatedCopiedAndDeletedWhole()
        {
            string root = Path.GetFullPath("CommonFileTest");
            if (Directory.Exists(root)) Directory.Delete(root, true);
            Directory.CreateDirectory(Path.Combine(root, "src", "sub"));
            File.WriteAllText(Path.Combine(root, "src", "sub", "f.txt"), "data");

            // Creates every missing level of the path in one call.
            Assert.True(CommonFile.TestAndCreateDir(@"CommonFileTest\made\deep"));
            Assert.True(Directory.Exists(Path.Combine(root, "made", "deep")));

            Assert.True(CommonFile.DirectoryCopy(@"CommonFileTest\src", @"CommonFileTest\dst"));
            Assert.True(CommonFile.ArraysEqual(File.ReadAllBytes(Path.Combine(root, "src", "sub", "f.txt")), File.ReadAllBytes(Path.Combine(root, "dst", "sub", "f.txt"))));
            // Without overwrite the existing file in the subfolder fails the copy.
            Assert.False(CommonFile.DirectoryCopy(@"CommonFileTest\src", @"CommonFileTest\dst", false));
            // A missing source folder returns false.
            Assert.False(CommonFile.DirectoryCopy(@"CommonFileTest\none", @"CommonFileTest\dst"));

            Assert.True(CommonFile.ForceDeleteDirctory(@"CommonFileTest"));
            Assert.False(Directory.Exists(root));

            // Two nulls count as equal; arrays of different element types do not, even when their
            // values match.
            Assert.True(CommonFile.ArraysEqual(null, null));
            Assert.False(CommonFile.ArraysEqual(new[] { 1 }, null));
            Assert.False(CommonFile.ArraysEqual(new[] { 1 }, new long[] { 1 }));
        }
    }
}
