/*
 * Draws the shop window over the scene while GameState.shopping is set. It shows a framed panel
 * with the title, glint balance and prompts, then a six-row listing that wraps around
 * GameState.shopMenuChoice. Each row of GameState.shopMenu holds an item id in column 0, a price
 * shown under the buy header in column 1 and a price under the sell header in column 2. A value of
 * -1 in either price column hides that price.
 */
namespace Game {
  class ShopRenderer {
    public void Draw() {
      if (GameState.shopping) {
        DrawUi();
        DrawListing();
      }
    }

    void DrawUi() {
      // A colour 8 box with a colour 4 box inset by one on every side forms the frame.
      GeneralDrawUtil.DrawBox(8, 3, 8,
        ProgramState.screenWidth - 3, ProgramState.screenHeight - 10);

      GeneralDrawUtil.DrawBox(4, 4, 9,
        ProgramState.screenWidth - 4, ProgramState.screenHeight - 11);

      // Title
      GeneralDrawUtil.DrawText(GameState.shopTitle, 5, 10);

      // The text is padded with a space on each side and right-aligned so that it ends five
      // columns from the right edge.
      string showGlint = " " + ProgramState.text.GetText("glint") + GameState.glint.ToString() + " ";
      GeneralDrawUtil.DrawColouredText(showGlint, 15,
        1, ProgramState.screenWidth - 5 - showGlint.Length, ProgramState.screenHeight - 14);

      GeneralDrawUtil.DrawColouredText(ProgramState.text.GetText("buyPrompt"),
        6, 5, ProgramState.screenHeight - 14);

      GeneralDrawUtil.DrawColouredCentreText(ProgramState.text.GetText("sellPrompt"),
        6, ProgramState.midScreenX, ProgramState.screenHeight - 14);

      GeneralDrawUtil.DrawRightText(ProgramState.text.GetText("leave"), ProgramState.screenWidth - 4,
        ProgramState.screenHeight - 11, 'l');
    }

    void DrawListing() {
      // Rows run from two above to three below the selection, at y = midScreenY - 2 + 2i, so the
      // selected row always lands on midScreenY - 2.
      for (int i = -2; i <= 3; i++) {
        int index = GameState.shopMenuChoice + i;

        // Indices wrap by one menu length. For example, with 5 entries and choice 0, i = -2 gives
        // index 3. With fewer than six entries, some items appear on more than one row.
        if (index < 0) {
          index += GameState.shopMenu.GetLength(0);
        }

        if (index >= GameState.shopMenu.GetLength(0)) {
          index -= GameState.shopMenu.GetLength(0);
        }

        GeneralDrawUtil.DrawText(ProgramState.text.GetOnTileName((byte) GameState.shopMenu[index, 0]),
          5, ProgramState.midScreenY - 2 + i * 2);

        if (i == 0) {
          // Highlights the selected row by setting background colour 1 on columns 4 to screenWidth
          // - 5.
          for (int x = 4; x < ProgramState.screenWidth - 4; x++) {
            GeneralDrawUtil.SetBackgroundRaw(1, x, ProgramState.midScreenY - 2);
          }
        }

        // Every row except the top one gets a separator on the line directly above it.
        if (i > -2) {
          GeneralDrawUtil.DrawLine(6, 5, ProgramState.midScreenY - 3 + i * 2,
            ProgramState.screenWidth - 6, ProgramState.midScreenY - 3 + i * 2);
        }

        int numberOwned = InventoryUtil.GetAmount(GameState.inventory, (byte) GameState.shopMenu[index, 0]);
        // The owned count is shown in colour 2 when it is above zero and in colour 15 otherwise.
        GeneralDrawUtil.DrawColouredText("x" + numberOwned.ToString(),
          numberOwned > 0 ? (short) 2 : (short) 15,
          ProgramState.screenWidth - 5 - 29, ProgramState.midScreenY - 2 + i * 2);

        if (GameState.shopMenu[index, 1] > -1) {
          GeneralDrawUtil.DrawRightText("δ" + GameState.shopMenu[index, 1].ToString(),
            ProgramState.screenWidth - 5 - 11, ProgramState.midScreenY - 2 + i * 2);
        }

        if (GameState.shopMenu[index, 2] > -1) {
          GeneralDrawUtil.DrawRightText("δ" + GameState.shopMenu[index, 2].ToString(),
            ProgramState.screenWidth - 5 - 1, ProgramState.midScreenY - 2 + i * 2);
        }
      }

      GeneralDrawUtil.DrawRightText(ProgramState.text.GetText("sell"), ProgramState.screenWidth - 5 - 1,
        ProgramState.midScreenY - 7);
      GeneralDrawUtil.DrawRightText(ProgramState.text.GetText("buy"), ProgramState.screenWidth - 5 - 11,
        ProgramState.midScreenY - 7);
      GeneralDrawUtil.DrawText(ProgramState.text.GetText("onYou"), ProgramState.screenWidth - 5 - 29,
        ProgramState.midScreenY - 7);

      // The three column dividers run from the header row (midScreenY - 7) to midScreenY + 5,
      // covering all six listing rows (midScreenY - 6 to midScreenY + 4).
      GeneralDrawUtil.DrawLine(6, ProgramState.screenWidth - 5 - 10,
        ProgramState.midScreenY - 7, ProgramState.screenWidth - 5 - 10, ProgramState.midScreenY + 5);
      GeneralDrawUtil.DrawLine(6, ProgramState.screenWidth - 5 - 20,
        ProgramState.midScreenY - 7, ProgramState.screenWidth - 5 - 20, ProgramState.midScreenY + 5);
      GeneralDrawUtil.DrawLine(6, ProgramState.screenWidth - 5 - 30,
        ProgramState.midScreenY - 7, ProgramState.screenWidth - 5 - 30, ProgramState.midScreenY + 5);
    }
  }
}
