/*
 * Checks the game's ad behaviour, its rate and feedback links, and the ads test panel by reading
 * the console text captured as Log. It also checks that CopyEncoder writes stored deflate blocks
 * that DeflateStream can inflate. Through the Play base class, each test starts from a reset
 * engine, Launch loads the game and Do runs named commands in order.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Unity.IO.Compression;
using UnityEngine;
using Xunit;

public class OtherTests : Play
{
    [Fact]
    public void AdsFollowTheRemovedAdsFlag()
    {
        // The flag is saved before Launch, so it is already in place when the game loads.
        PlayerPrefs.SetInt("RemoveAds", 1);
        Launch();
        Do("Menus_Script_Handler.SinglePlayer_Mode", "Menus_Script_Handler.PlayLevel 1", "Menus_Script_Handler.GamePlaySceneLoad");
        Assert.DoesNotContain("Ad: banner shown", Log);
        Assert.DoesNotContain("Ad: interstitial shown", Log);
        Assert.DoesNotContain("Ad: rect banner shown", Log);
        Assert.Contains("Ad: banner hidden", Log);
    }

    [Fact]
    public void RatePageAndFeedbackMail()
    {
        AdsUtility.openRateApp();
        AdsUtility.sendFeedbackEmail("support@example.com");
        Assert.Equal("OpenURL https://play.google.com/store/apps/details?id=com.example.busracing\n"
            + "OpenURL mailto:support@example.com?subject=Issues%20With%3A%20Bus%20Racing%20Platform%3A%20Android&body=Please%20Type%20Your%20Feedback%20Below\n",
            Log.ReplaceLineEndings("\n"));
    }

    [Fact]
    public void TheAdsTestPanel()
    {
        Launch();
        Do("test.bannerShow", "test.bannerhide", "test.interstitialshow", "test.ShowMediationTestSuite");
        Assert.Contains("Ad: banner shown\nAd: banner hidden\nAd: loading-screen interstitial shown\nMediation test suite shown", Log.ReplaceLineEndings("\n"));
        Assert.EndsWith("HandleMediationTestSuiteDismissed event received", Log.Trim());
    }

    static (byte[] stream, int written) Encode(byte[] data)
    {
        // Each stored block adds a 5-byte header, so 70000 bytes in two blocks needs 10 extra
        // bytes.
        byte[] output = new byte[data.Length + 64];
        OutputBuffer buffer = new OutputBuffer(output);
        DeflateInput input = new DeflateInput { Buffer = data, Count = data.Length };
        CopyEncoder encoder = new CopyEncoder();
        // The final flag is set once the remaining bytes fit in one 65531-byte block, so 70000
        // bytes give a 65531-byte block and then a final block of 4469 bytes.
        do encoder.GetBlock(input, buffer, input.Count <= 65531); while (input.Count > 0);
        return (output, buffer.BytesWritten);
    }

    [Fact]
    public void CopyEncoderWritesStoredBlocksThatInflate()
    {
        byte[] data = Enumerable.Range(0, 70000).Select(i => (byte)(i * 7)).ToArray();
        (byte[] stream, int written) = Encode(data);
        // Header byte 0 marks a stored block that is not final, and LEN is followed by its ones'
        // complement NLEN.
        Assert.Equal(0, stream[0]);
        Assert.Equal(65531, BitConverter.ToUInt16(stream, 1));
        Assert.Equal(65531 ^ 0xFFFF, BitConverter.ToUInt16(stream, 3));
        Assert.Equal(1, stream[5 + 65531]);
        Assert.Equal(data.Length - 65531, BitConverter.ToUInt16(stream, 6 + 65531));
        Assert.Equal(data.Length + 10, written);
        MemoryStream inflated = new MemoryStream();
        new DeflateStream(new MemoryStream(stream, 0, written), CompressionMode.Decompress).CopyTo(inflated);
        Assert.Equal(data, inflated.ToArray());
    }

    [Fact]
    public void CopyEncoderWithNoInputWritesAnEmptyFinalBlock()
    {
        byte[] output = new byte[8];
        OutputBuffer buffer = new OutputBuffer(output);
        // With null input and the final flag, the encoder writes only a final header: LEN 0 and
        // NLEN 0xFFFF.
        new CopyEncoder().GetBlock(null, buffer, true);
        Assert.Equal(new byte[] { 1, 0, 0, 0xFF, 0xFF }, output.Take(buffer.BytesWritten));
    }
}
