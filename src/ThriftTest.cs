/*
 * Builds a Thrift test request in which every slot holds an identical SimpleTypes record of
 * boundary values, and checks a response against the same shape. MakeThriftTestRequest fills
 * lists, sets, string-keyed maps and int-keyed maps with zero, one and five entries.
 * VerifyThriftTestResponse asserts those counts and runs VerifySimpleTypes on each element.
 * VerifySimpleTypes expects exactly what MakeSimpleTypes writes, so the two must change together.
 */
#define ASSERT

using System.Collections.Generic;
using Thrift.Collections;

public class ThriftTest {

    /// <summary>
    /// Every SimpleTypes slot gets its own fresh instance from MakeSimpleTypes, so no two
    /// collection entries share a reference.
    /// </summary>
    public static ThriftProtocol.ThriftTestRequest MakeThriftTestRequest() {
        ThriftProtocol.ThriftTestRequest request = new ThriftProtocol.ThriftTestRequest();
        request.Aggregated = MakeSimpleTypes();

        // Each collection kind comes in empty, one-element and five-element sizes, which
        // VerifyThriftTestResponse checks as counts 0, 1 and 5.
        request.ListEmpty = new List<ThriftProtocol.SimpleTypes>();
        request.ListOfOne = new List<ThriftProtocol.SimpleTypes>();
        request.ListOfFive = new List<ThriftProtocol.SimpleTypes>();
        request.ListOfOne.Add(MakeSimpleTypes());
        for (int i = 0; i < 5; ++i) {
            request.ListOfFive.Add(MakeSimpleTypes());
        }

        request.SetEmpty = new THashSet<ThriftProtocol.SimpleTypes>();
        request.SetOfOne = new THashSet<ThriftProtocol.SimpleTypes>();
        request.SetOfFive = new THashSet<ThriftProtocol.SimpleTypes>();
        request.SetOfOne.Add(MakeSimpleTypes());
        for (int i = 0; i < 5; ++i) {
            request.SetOfFive.Add(MakeSimpleTypes());
        }

        // These keys must stay unique because Dictionary.Add throws on a duplicate, and
        // VerifyThriftTestResponse repeats the same array to look them up.
        string[] keys = { "one", "two", "three", "four", "five" };
        request.MapStringEmpty = new Dictionary<string, ThriftProtocol.SimpleTypes>();
        request.MapStringOfOne = new Dictionary<string, ThriftProtocol.SimpleTypes>();
        request.MapStringOfFive = new Dictionary<string, ThriftProtocol.SimpleTypes>();
        request.MapStringOfOne.Add(keys[0], MakeSimpleTypes());
        foreach (string key in keys) {
            request.MapStringOfFive.Add(key, MakeSimpleTypes());
        }

        request.Mapi32Empty = new Dictionary<int, ThriftProtocol.SimpleTypes>();
        request.Mapi32OfOne = new Dictionary<int, ThriftProtocol.SimpleTypes>();
        request.Mapi32OfFive = new Dictionary<int, ThriftProtocol.SimpleTypes>();
        // Integer keys run 1 through 5, not 0 through 4; the verifier indexes Mapi32OfOne[1] and
        // Mapi32OfFive[1] to [5] to match.
        request.Mapi32OfOne.Add(1, MakeSimpleTypes());
        for (int i = 1; i <= 5; ++i) {
            request.Mapi32OfFive.Add(i, MakeSimpleTypes());
        }

        return request;
    }

    /// <summary>
    /// Expects every collection on the response to be non-null; a null one throws on Count rather
    /// than failing an assertion.
    /// </summary>
    public static void VerifyThriftTestResponse(ThriftProtocol.ThriftTestResponse response) {
        VerifySimpleTypes(response.Aggregated);

        // Sizes are checked apart from contents, because the loops below would pass silently over
        // a short or empty collection.
        BridaFen.Assert.True(response.ListEmpty.Count == 0);
        BridaFen.Assert.True(response.ListOfOne.Count == 1);
        BridaFen.Assert.True(response.ListOfFive.Count == 5);
        foreach (ThriftProtocol.SimpleTypes item in response.ListOfOne) {
            VerifySimpleTypes(item);
        }
        foreach (ThriftProtocol.SimpleTypes item in response.ListOfFive) {
            VerifySimpleTypes(item);
        }

        BridaFen.Assert.True(response.SetEmpty.Count == 0);
        BridaFen.Assert.True(response.SetOfOne.Count == 1);
        BridaFen.Assert.True(response.SetOfFive.Count == 5);
        foreach (ThriftProtocol.SimpleTypes item in response.SetOfOne) {
            VerifySimpleTypes(item);
        }
        foreach (ThriftProtocol.SimpleTypes item in response.SetOfFive) {
            VerifySimpleTypes(item);
        }

        string[] keys = { "one", "two", "three", "four", "five" };
        BridaFen.Assert.True(response.MapStringEmpty.Count == 0);
        BridaFen.Assert.True(response.MapStringOfOne.Count == 1);
        BridaFen.Assert.True(response.MapStringOfFive.Count == 5);
        // The indexer throws KeyNotFoundException when a key is absent, so a missing entry
        // surfaces as an exception rather than a failed assertion.
        VerifySimpleTypes(response.MapStringOfOne[keys[0]]);
        foreach (string key in keys) {
            VerifySimpleTypes(response.MapStringOfFive[key]);
        }

        BridaFen.Assert.True(response.Mapi32Empty.Count == 0);
        BridaFen.Assert.True(response.Mapi32OfOne.Count == 1);
        BridaFen.Assert.True(response.Mapi32OfFive.Count == 5);
        VerifySimpleTypes(response.Mapi32OfOne[1]);
        for (int i = 1; i <= 5; ++i) {
            VerifySimpleTypes(response.Mapi32OfFive[i]);
        }
    }

    /// <summary>
    /// Writes each field as "Name: value" through LogField, in the same order MakeSimpleTypes sets
    /// them.
    /// </summary>
    private static void LogSimpleTypes(ThriftProtocol.SimpleTypes t) {
        LogField("BoolTrue", t.BoolTrue);
        LogField("BoolFalse", t.BoolFalse);
        LogField("I16Zero", t.I16Zero);
        LogField("I16PosHuge", t.I16PosHuge);
        LogField("I16NegHuge", t.I16NegHuge);
        LogField("I32Zero", t.I32Zero);
        LogField("I32PosHuge", t.I32PosHuge);
        LogField("I32NegHuge", t.I32NegHuge);
        LogField("I64Zero", t.I64Zero);
        LogField("I64PosHuge", t.I64PosHuge);
        LogField("I64NegHuge", t.I64NegHuge);
        LogField("DoubleZero", t.DoubleZero);
        LogField("DoublePosOneThird", t.DoublePosOneThird);
        LogField("DoubleNegOneThird", t.DoubleNegOneThird);
        LogField("DoublePosHuge", t.DoublePosHuge);
        LogField("DoubleNegHuge", t.DoubleNegHuge);
        LogField("StringEmpty", t.StringEmpty);
        LogField("StringFooBar", t.StringFooBar);
    }

    private static void LogField(string fieldName, object value) {
        // The value is turned into text by string concatenation, so a null value prints as nothing
        // after the colon.
        Log.Debug(fieldName + ": " + value, new object[0]);
    }

    /// <summary>
    /// Every value set here is repeated as a literal in VerifySimpleTypes; changing one side alone
    /// makes every verification fail.
    /// </summary>
    private static ThriftProtocol.SimpleTypes MakeSimpleTypes() {
        ThriftProtocol.SimpleTypes t = new ThriftProtocol.SimpleTypes();
        t.BoolTrue = true;
        t.BoolFalse = false;
        t.I16Zero = 0;
        // The 16- and 32-bit negatives are the negated maxima, for example -32767 rather than
        // short.MinValue, which is -32768.
        t.I16PosHuge = 32767;
        t.I16NegHuge = -32767;
        t.I32Zero = 0;
        t.I32PosHuge = int.MaxValue;
        t.I32NegHuge = -2147483647;
        t.I64Zero = 0L;
        // 9007199254740991 is 2^53 - 1, the largest value below which every integer is exactly
        // representable as a double, so the same number also works as DoublePosHuge.
        t.I64PosHuge = 9007199254740991L;
        t.I64NegHuge = -9007199254740991L;
        t.DoubleZero = 0.0;
        t.DoublePosOneThird = 0.3333333333333333;
        t.DoubleNegOneThird = -0.3333333333333333;
        t.DoublePosHuge = 9007199254740991.0;
        t.DoubleNegHuge = -9007199254740991.0;
        t.StringEmpty = string.Empty;
        t.StringFooBar = "FooBar";
        return t;
    }

    /// <summary>
    /// Doubles are compared with exact ==, one third included, so a value passes only if
    /// serialization round-trips it bit for bit.
    /// </summary>
    private static void VerifySimpleTypes(ThriftProtocol.SimpleTypes t) {
        BridaFen.Assert.True(t.BoolTrue);
        BridaFen.Assert.True(!t.BoolFalse);
        BridaFen.Assert.True(t.I16Zero == 0);
        BridaFen.Assert.True(t.I16PosHuge == 32767);
        BridaFen.Assert.True(t.I16NegHuge == -32767);
        BridaFen.Assert.True(t.I32Zero == 0);
        BridaFen.Assert.True(t.I32PosHuge == int.MaxValue);
        BridaFen.Assert.True(t.I32NegHuge == -2147483647);
        BridaFen.Assert.True(t.I64Zero == 0L);
        BridaFen.Assert.True(t.I64PosHuge == 9007199254740991L);
        BridaFen.Assert.True(t.I64NegHuge == -9007199254740991L);
        BridaFen.Assert.True(t.DoubleZero == 0.0);
        BridaFen.Assert.True(t.DoublePosOneThird == 0.3333333333333333);
        BridaFen.Assert.True(t.DoubleNegOneThird == -0.3333333333333333);
        BridaFen.Assert.True(t.DoublePosHuge == 9007199254740991.0);
        BridaFen.Assert.True(t.DoubleNegHuge == -9007199254740991.0);
        BridaFen.Assert.True(t.StringEmpty == string.Empty);
        BridaFen.Assert.True(t.StringFooBar == "FooBar");
    }
}
