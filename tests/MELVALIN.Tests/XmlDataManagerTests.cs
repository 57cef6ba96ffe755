/*
 * Tests XmlDataManager<Note> against a temporary file of its own for each test, inside the request
 * context that WebRequest.Start sets as HttpContext.Current. The tests save through one manager
 * and read through a new one on the same path. They cover case-insensitive key lookup,
 * create-or-get, removal, saves that fail, a file that fails to load, and two managers saving one
 * file at once.
 */
using System;
using System.IO;
using System.Threading;
using MELVALIN.Data.XML;
using Xunit;

public class Note : XmlDataManagerItem
{
    public string Text { get; set; }
}

public class XmlDataManagerTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so the Guid gives each test a new file, and
    /// Dispose deletes it.
    /// </summary>
    readonly string path = Path.Combine(Path.GetTempPath(), "xdm-" + Guid.NewGuid().ToString("N") + ".config");

    public XmlDataManagerTests() { WebRequest.Start("Default.aspx", ""); }

    public void Dispose() { File.Delete(path); }

    [Fact]
    public void Added_item_is_saved_and_found_by_key_in_any_case()
    {
        // Passing true saves the file, so the next manager reads the item from disk.
        new XmlDataManager<Note>(path).Add(new Note { Key = "Sv", Text = "Hej" }, true);

        var reread = new XmlDataManager<Note>(path);
        Assert.Equal("Hej", reread["sv"].Text);
        Assert.Null(reread["en"]);
        // With false, the two-argument call returns the stored instance rather than making a new
        // one.
        Assert.Same(reread["SV"], reread.CreateNewItemOrGetExisting("sv", false));
    }

    [Fact]
    public void One_argument_create_or_get_returns_the_item_it_added_for_the_key()
    {
        var m = new XmlDataManager<Note>(path);
        var note = m.CreateNewItemOrGetExisting("da");

        // The second call finds the item the first one added, so the manager still holds a single
        // item.
        Assert.Same(note, m.CreateNewItemOrGetExisting("da"));
        Assert.Single(m.Items);
    }

    [Fact]
    public void Removed_item_is_gone_for_the_next_reader_once_the_file_changes()
    {
        var m = new XmlDataManager<Note>(path);
        m.Add(new Note { Key = "a", Text = "1" });
        m.Add(new Note { Key = "b", Text = "2" }, true);
        var cached = new XmlDataManager<Note>(path);
        // "A" in upper case still finds key "a", and true saves the removal.
        cached.Remove("A", true);

        // The cached array is dropped by the file dependency, which fires asynchronously.
        XmlDataManager<Note> next = null;
        // Up to 100 tries, sleeping 100 ms between them, so the loop waits about ten seconds at
        // most.
        for (int i = 0; i < 100 && (next == null || next.Items.Length != 1); i++)
        {
            if (next != null) Thread.Sleep(100);
            next = new XmlDataManager<Note>(path);
        }
        Assert.Single(next.Items);
        Assert.Equal("2", next["b"].Text);
        Assert.Equal(-1, next.GetIndex("a"));
    }

    [Fact]
    public void Failed_save_keeps_the_stored_items_and_tells_the_caller()
    {
        new XmlDataManager<Note>(path).Add(new Note { Key = "sv", Text = "Hej" }, true);
        string stored = File.ReadAllText(path);

        // A text shortened in the middle of an emoji cannot be written as XML.
        var m = new XmlDataManager<Note>(path);
        Assert.ThrowsAny<Exception>(() => m.Add(new Note { Key = "en", Text = "Hej 😀".Substring(0, 5) }, true));
        // The text is unchanged, so the failed write left the saved file in place.
        Assert.Equal(stored, File.ReadAllText(path));
    }

    [Fact]
    public void File_that_failed_to_load_is_not_overwritten()
    {
        // The XML stops inside open elements, so loading it fails.
        string stored = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<ArrayOfNote>\n  <Note Key=\"sv\"><Text>Hej</Text>\n";
        File.WriteAllText(path, stored);

        var m = new XmlDataManager<Note>(path);
        Assert.ThrowsAny<Exception>(() => m.Add(new Note { Key = "en", Text = "Hi" }, true));
        Assert.Equal(stored, File.ReadAllText(path));
    }

    [Fact]
    public void Managers_of_the_same_file_save_at_the_same_time()
    {
        var a = new XmlDataManager<Note>(path);
        var b = new XmlDataManager<Note>(path);
        // Each 100000-character text makes a save long enough for the two threads' writes to
        // overlap.
        a.Add(new Note { Key = "a", Text = new string('a', 100000) });
        b.Add(new Note { Key = "b", Text = new string('b', 100000) });

        Exception failure = null;
        // An exception on the other thread would not fail the test by itself, so both threads
        // record it in failure.
        ThreadStart save = () => { try { for (int i = 0; i < 50; i++) { a.SaveItems(); b.SaveItems(); } } catch (Exception e) { failure = e; } };
        var other = new Thread(save);
        other.Start();
        save();
        other.Join();
        Assert.Null(failure);
    }
}
