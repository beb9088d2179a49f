/*
 * Opens AMDDE lines with Host.Open, which picks the activity from the line itself. For each DDE
 * activity it checks the description, the saved line and the errors the step declares.
 */
using StepHost;
using Xunit;

namespace Network.Tests
{
    public class DDETests
    {
        /// <summary>
        /// The execute line drops TIMEOUT="60000" on save while poke keeps TIMEOUT="500", so 60000
        /// is the timeout that save leaves out. The last case loads an ACTION attribute, saves it
        /// as ACTIVITY, and has no variable clause because it gives no RESULTVARIABLE.
        /// </summary>
        [Theory]
        [InlineData("<AMDDE ACTIVITY=\"execute\" APPLICATION=\"Excel\" TOPIC=\"System\" COMMAND=\"[Open]\" TIMEOUT=\"60000\" />",
            "Execute command \"[Open]\" in DDE application \"Excel\", topic \"System\".",
            "<AMDDE ACTIVITY=\"execute\" APPLICATION=\"Excel\" TOPIC=\"System\" COMMAND=\"[Open]\" />", "Failed to execute the command.")]
        [InlineData("<AMDDE ACTIVITY=\"poke\" APPLICATION=\"Excel\" TOPIC=\"Sheet1\" ITEM=\"R1C1\" DATA=\"42\" TIMEOUT=\"500\" />",
            "Poke data \"42\" into item \"R1C1\" of DDE application \"Excel\", topic \"Sheet1\".",
            "<AMDDE ACTIVITY=\"poke\" APPLICATION=\"Excel\" TOPIC=\"Sheet1\" ITEM=\"R1C1\" DATA=\"42\" TIMEOUT=\"500\" />", "Failed to poke the data.")]
        [InlineData("<AMDDE ACTIVITY=\"request\" APPLICATION=\"Excel\" TOPIC=\"Sheet1\" ITEM=\"R1C1\" RESULTVARIABLE=\"v\" />",
            "Request item \"R1C1\" from DDE application \"Excel\", topic \"Sheet1\", variable \"v\".",
            "<AMDDE ACTIVITY=\"request\" APPLICATION=\"Excel\" TOPIC=\"Sheet1\" ITEM=\"R1C1\" RESULTVARIABLE=\"v\" />", "Failed to request the data.")]
        [InlineData("<AMDDE ACTION=\"request\" APPLICATION=\"Excel\" TOPIC=\"Sheet1\" ITEM=\"R1C1\" />",
            "Request item \"R1C1\" from DDE application \"Excel\", topic \"Sheet1\".",
            "<AMDDE ACTIVITY=\"request\" APPLICATION=\"Excel\" TOPIC=\"Sheet1\" ITEM=\"R1C1\" />", "Failed to request the data.")]
        public void StepLoadsDescribesAndSaves(string line, string sentence, string saved, string ownError)
        {
            Step step = Host.Open(line);
            Assert.Equal(sentence, Host.Describe(step));
            Assert.Equal(saved, Host.Save(step));
            // Each of these activities declares four errors, and the one at index 2 carries the
            // activity's own failure message.
            var errors = Host.Errors(step);
            Assert.Equal(4, errors.Count);
            Assert.Equal(ownError, errors[2].Message);
        }

        [Fact]
        public void StepWithoutActivityTakesTheDefault()
        {
            // A line with neither ACTIVITY nor ACTION opens as the execute activity.
            Assert.Equal("execute", Host.Open("<AMDDE APPLICATION=\"a\" TOPIC=\"t\" COMMAND=\"c\" />").Id);
        }
    }
}
