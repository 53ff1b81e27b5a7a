/*
 * Runs the small tool behaviours: a JSON receipt reader, a plist reader, a language-file splitter
 * and a language-key comparer. Each test first places its input as a TextAsset, a file under
 * Assets or a resource. It then creates the tool's object, steps one frame so the tool runs, and
 * checks the logs or the file the tool writes.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ToolsTests : GameTest
{
    [Fact]
    public void JsonTestReadsTheReceiptAndParsesItsInnerText()
    {
        GameObject go = FrameLoop.CreateSceneObject("json", typeof(JsonTest));
        // The receipt field holds an escaped JSON string. It must be logged unescaped and then
        // parsed again to reach Payload.
        go.GetComponent<JsonTest>().asset = new TextAsset("{\"store\":\"GooglePlay\",\"receipt_id\":\"42\",\"receipt\":\"{\\\"Payload\\\":\\\"abc\\\"}\"}");

        FrameLoop.Step();

        Assert.Contains("store:GooglePlay", FrameLoop.Logs);
        Assert.Contains("receipt_id:42", FrameLoop.Logs);
        Assert.Contains("receipt:{\"Payload\":\"abc\"}", FrameLoop.Logs);
        Assert.Contains("payload:abc", FrameLoop.Logs);
    }

    [Fact]
    public void JsonTestStopsOnAMalformedText()
    {
        GameObject go = FrameLoop.CreateSceneObject("json", typeof(JsonTest));
        go.GetComponent<JsonTest>().asset = new TextAsset("{\"store\": ");

        FrameLoop.Step();

        // A truncated text logs an exception, and no field is logged, so reading stops at the
        // first failure.
        Assert.True(Logged("Exception"));
        Assert.False(Logged("store:"));
    }

    [Fact]
    public void TestPListReadsStringKeysAndAMissingKeyIsEmpty()
    {
        Directory.CreateDirectory("Assets");
        File.WriteAllText("Assets/testinfo.plist",
            "<plist><dict><key>ContentVersion</key><string>1.4</string><key>Name</key><string>pilot</string><key>Count</key><integer>3</integer></dict></plist>");

        new GameObject("plist", typeof(TestPList));
        FrameLoop.Step();

        Assert.Contains("1.4", FrameLoop.Logs);
        PListManager plist = new PListManager("Assets/testinfo.plist");
        Assert.Equal("pilot", plist["Name"]);
        // A key whose value is not a string element reads as empty, exactly like a key that is
        // absent.
        Assert.Equal(string.Empty, plist["Count"]);
        Assert.Equal(string.Empty, plist["Missing"]);
    }

    [Fact]
    public void LanguageSplitterPutsEachKnownKeyOnItsOwnLineKeepingTheEndPunctuation()
    {
        // The keys run together with or without spaces, some after end punctuation. The reference
        // file supplies the list of known keys.
        PlaceResource("French_full", "HELLO = Bonjour. BYE = Au revoir!THANKS=Merci?NIGHT =Bonne nuit");
        PlaceResource("Italian_Reference", "HELLO = Ciao\nBYE = Arrivederci\nTHANKS = Grazie\nNIGHT = Notte\n");

        new GameObject("splitter", typeof(LanguageSplitter));
        FrameLoop.Step();

        // Each known key starts a new line, punctuation stays with the text before it, and the
        // space before the key is dropped, so "Bonjour. BYE" becomes "Bonjour.\nBYE".
        Assert.Equal("HELLO = Bonjour.\nBYE = Au revoir!\nTHANKS=Merci?\nNIGHT =Bonne nuit", File.ReadAllText("LANGUAGE_SPLIT"));
    }

    [Fact]
    public void LanguageCompareWarnsOfEachItalianKeyALanguageLacks()
    {
        PlaceResource("Italian", "HELLO = Ciao\nBYE = Arrivederci\n");
        foreach (string language in new[] { "French", "German", "Spanish", "English", "Chinese", "Russian" })
            PlaceResource(language, language == "German" ? "HELLO = Hallo\n" : "HELLO = x\nBYE = y\n");

        new GameObject("compare", typeof(LanguageF18Compare));
        FrameLoop.Step();

        Assert.Contains("Warning: German non contiene BYE", FrameLoop.Logs);
        // Only German lacks a key (BYE), so exactly one warning is expected.
        Assert.Single(FrameLoop.Logs.FindAll(l => l.Contains("non contiene")));
    }
}
