/*
 * Handles keys while a shop is open: up and down move the selection with wraparound, enter or
 * space buys, backspace sells, and l closes the shop. GameState.shopMenu has one row per entry,
 * with the item in column 0, the buy price in column 1 and the sell price in column 2; a negative
 * price marks that action unavailable. Only one key is handled per tick, in the order of the
 * checks. Purchases and sales change GameState.glint and the inventory together.
 */
namespace Game
{
    class ShopProcessor
    {
        Beeper beeper;
        Input input;
        public ShopProcessor(Input input, Beeper beeper)
        {
            this.input = input;
            this.beeper = beeper;
        }

        public void Process()
        {
            if (GameState.shopping)
            {
                if (input.upKey)
                {
                    // Up from the first row wraps to the last; for example, with 5 rows, choice 0
                    // becomes 4. Down from the last row wraps to 0.
                    if (GameState.shopMenuChoice <= 0)
                    {
                        GameState.shopMenuChoice = GameState.shopMenu.GetLength(0) - 1;
                    }
                    else
                    {
                        GameState.shopMenuChoice--;
                    }
                }
                else if (input.downKey)
                {
                    if (GameState.shopMenuChoice >= GameState.shopMenu.GetLength(0) - 1)
                    {
                        GameState.shopMenuChoice = 0;
                    }
                    else
                    {
                        GameState.shopMenuChoice++;
                    }
                }
                else if (input.enterKey || input.spaceKey)
                {
                    // Buying checks, in order, that the item can be bought, that it is affordable
                    // (dev mode skips this check), and that item 58 is not already held. Each
                    // failure beeps and sets a warning.
                    if (GameState.shopMenu[GameState.shopMenuChoice, 1] > -1)
                    {
                        if (GameState.glint >= GameState.shopMenu[GameState.shopMenuChoice, 1] || ProgramState.devMode)
                        {
                            if (GameState.shopMenu[GameState.shopMenuChoice, 0] == 58 && InventoryUtil.Contains(GameState.inventory, 58))
                            {
                                beeper.BeepError();
                                ProgramUtil.SetWarning(ProgramState.text.GetText("warnOrbObtained"));
                            }
                            else
                            {
                                // The price is deducted even when dev mode skipped the funds
                                // check.
                                GameState.glint = (short)(GameState.glint - GameState.shopMenu[GameState.shopMenuChoice, 1]);
                                InventoryUtil.Give(GameState.inventory, (byte)GameState.shopMenu[GameState.shopMenuChoice, 0]);
                            }
                        }
                        else
                        {
                            beeper.BeepError();
                            ProgramUtil.SetWarning(ProgramState.text.GetText("warnNoFunds"));
                        }
                    }
                    else
                    {
                        beeper.BeepError();
                        ProgramUtil.SetWarning(ProgramState.text.GetText("warnNotAvailable"));
                    }
                }
                else if (input.backSpaceKey)
                {
                    // Selling needs a non-negative sell price and the item in the inventory. One
                    // unit is taken per press, and its sell price is added to glint.
                    if (GameState.shopMenu[GameState.shopMenuChoice, 2] > -1)
                    {
                        if (InventoryUtil.Contains(GameState.inventory, (byte)GameState.shopMenu[GameState.shopMenuChoice, 0]))
                        {
                            GameState.glint = (short)(GameState.glint + GameState.shopMenu[GameState.shopMenuChoice, 2]);
                            InventoryUtil.Take(GameState.inventory, (byte)GameState.shopMenu[GameState.shopMenuChoice, 0]);
                        }
                        else
                        {
                            beeper.BeepError();
                            ProgramUtil.SetWarning(ProgramState.text.GetText("warnNoneToSell"));
                        }
                    }
                    else
                    {
                        beeper.BeepError();
                        ProgramUtil.SetWarning(ProgramState.text.GetText("warnCannotSell"));
                    }
                }
                else if (input.lKey)
                {
                    // Clearing shopping lets SettlementProcessor resume movement and interactions.
                    GameState.shopping = false;
                }
            }
        }
    }
}
